/*
 * Checks rules that run without a scene. ObjectDefinition.LoadXmlIntoList turns each item block of
 * name="value" tags into one definition in the given list, reads decimals the same under any
 * culture, and throws on a field the definition lacks. MenuController.GetFormattedTime and
 * PlayerPrefsHelper's mission status, kept per airplane and mission name, are checked against
 * fixed values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// The first commit's rules that need no scene: the XML data loader, time formatting, mission status default.
	public class RulesTests
	{
		[Fact]
		public void XmlLoaderReadsEachItemIntoItsDefinition()
		{
			var missions = new List<DefinitionMission>();
			ObjectDefinition.LoadXmlIntoList("<item>\n\t<name=\"Mission_01_x\"/>\n\t<menuOrder=\"1\"/>\n\t<objective_0_type=\"Loop\"/>\n\t<objective_0_qtd=\"2\"/>\n\t<objective_1_type=\"Ring\"/>\n\t<objective_1_qtd=\"3\"/>\n</item>\n"
				+ "<item>\n\t<name=\"Mission_02_x\"/>\n\t<owned=\"True\"/>\n</item>\n", missions);
			Assert.Equal(2, missions.Count);
			// objective_N_type and objective_N_qtd pairs become two parallel arrays in N order.
			Assert.Equal(new[] { DefinitionMission.MissionType.Loop, DefinitionMission.MissionType.Ring }, missions[0].missionTypes);
			Assert.Equal(new[] { 2, 3 }, missions[0].missionQuantity);
			Assert.True(missions[1].owned);

			var planes = new List<DefinitionAirplane>();
			ObjectDefinition.LoadXmlIntoList("<item>\n\t<name=\"jet\"/>\n\t<airplaneType=\"2\"/>\n</item>\n", planes);
			// An airplaneType of 2 reads as Jato.
			Assert.Equal(AircraftBuilder.AircraftPadrao.Jato, planes[0].airplaneType);

			// Decimals read the same on a device whose locale writes a decimal comma.
			var culture = System.Globalization.CultureInfo.CurrentCulture;
			// de-DE writes a comma as decimal separator, so parsing "2.5" by the current culture
			// would not give 2.5.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				ObjectDefinition.LoadXmlIntoList("<item>\n\t<name=\"jet\"/>\n\t<turnRadius=\"2.5\"/>\n</item>\n", planes);
				var groups = new List<DefinitionAirplaneGroup>();
				ObjectDefinition.LoadXmlIntoList("<item>\n\t<name=\"small\"/>\n\t<price=\"1.99\"/>\n</item>\n", groups);
				Assert.Equal(2.5f, planes[1].turnRadius);
				Assert.Equal(1.99f, groups[0].price);
			}
			finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		}

		[Fact]
		public void XmlLoaderRefusesAFieldItsDefinitionDoesNotExpect()
		{
			var ex = Assert.Throws<Exception>(() => ObjectDefinition.LoadXmlIntoList("<item>\n\t<name=\"x\"/>\n\t<colour=\"red\"/>\n</item>\n", new List<DefinitionCity>()));
			Assert.Contains("colour", ex.Message);
		}

		[Theory]
		[InlineData(42f, false, "00m42s")]
		[InlineData(150f, true, "02m")]
		[InlineData(150f, false, "00h02m")]
		public void FormattedTime(float seconds, bool remove0Hour, string expected)
		{
			Assert.Equal(expected, MenuController.GetFormattedTime(seconds, remove0Hour));
		}

		[Fact]
		public void AnUnsavedMissionIsLockedAndASavedStatusIsKeptPerAirplane()
		{
			// The run starts from a reset engine, so no status saved by another test is read.
			Engine.Reset();
			Assert.Equal(MissionStatus.Locked, PlayerPrefsHelper.GetMissionStatus("jet", "Mission_03_x"));
			PlayerPrefsHelper.SetMissionStatus("jet", "Mission_03_x", MissionStatus.LandCompleted);
			// LandCompleted, once saved, reads back as Landed.
			Assert.Equal(MissionStatus.Landed, PlayerPrefsHelper.GetMissionStatus("jet", "Mission_03_x"));
			Assert.Equal(MissionStatus.Locked, PlayerPrefsHelper.GetMissionStatus("cessna", "Mission_03_x"));
		}
	}
}
