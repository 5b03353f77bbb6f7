// Cockpit types of AircraftInfo.cockpitType; 0 is the small-plane cockpit.
public class JoystickCockpit
{
	public const int JOYSTICK_AIRBUS = 1;
	public const int JOYSTICK_BOEING = 2;
}
