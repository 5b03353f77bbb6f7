// An aileron: the control surface whose deflection the extras (TGExtra) limit or widen.
public class TGAileron : TGControlSurface {
}
