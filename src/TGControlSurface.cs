// A movable surface of the aircraft; the extras scale its maximum deflection (degrees) while on.
public class TGControlSurface : TGAerodynamicElement {

	public float maxDeflection = 20;
}
