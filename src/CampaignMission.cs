// The city of the campaign: GameScene started with no mission chosen loads this city's missions.
public class CampaignMission
{
	public static string currentCity = "bargteheide";
}
