// A mission's saved state per airplane (PlayerPrefsHelper stores it as an int; an unsaved
// mission reads 2, so it starts Locked). LandCompleted and Landed are one status.
public enum MissionStatus
{
	Unlocked = 0,
	Completed = 1,
	Locked = 2,
	Landed = 3,
	LandCompleted = Landed
}
