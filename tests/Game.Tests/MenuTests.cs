// Jobs M1-M12: the menu driven through the player's scene builder and commands.
using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test opens a fresh menu through Menu, drives it with the player's command lines, and
	/// checks the printed screen or world text, the captured log, saved prefs or live components;
	/// disposing each run deletes its prefs file.
	/// </summary>
	public class MenuTests
	{
		/// <summary>
		/// Button names for the Bargteheide city and the small airplane group, used where the tests
		/// click or look for them.
		/// </summary>
		const string City = "CityButton_bargteheide", Small = "AirplaneGroupButton_small";

		/// The menu with BILLING (unpaid when null) and the prefs lines KEY=VALUE, after 2 s.
		static Play Menu(TGBilling billing = null, params string[] prefs)
		{
			// Play resets the game's statics, writes the prefs lines to a file of its own and
			// starts the scene; a null billing becomes a plain TGBilling, under which purchases
			// are refused.
			var p = new Play("MenuScene", prefs, billing);
			// Every test reads the menu only after these 2 s of game time have run.
			p.Do("wait 2");
			return p;
		}

		/// <summary>
		/// Owns the default city and airplane, so the default mission can be played without buying
		/// anything.
		/// </summary>
		static PaidBilling Paid() { return new PaidBilling("bargteheide", "ailerontrainner"); }
		/// <summary>
		/// Splitting gives one more piece than there are non-overlapping matches: "aXbXc" split on
		/// "X" gives 3 pieces, so the count is 2.
		/// </summary>
		static int Count(string s, string part) { return s.Split(part).Length - 1; }
		/// <summary>
		/// The selected airplane's button reads as the light blue checked in M1 and M2, the others
		/// as white.
		/// </summary>
		static Color Tint(string button) { return Host.FindActive<Image>(button).color; }

		[Fact]
		public void M1_MenuOpensWithDataAndLastChoices()
		{
			// Fuel 4 with the last group, airplane and city saved, and nothing owned.
			using var p = Menu(null, "currency_fuel=4", "LASTPLAYEDGROUP=military", "LASTPLAYEDAIRPLANE=fighter_15", "LASTCITY=foggyfield");
			string s = p.Do("screen");
			Assert.Contains("TextAirplaneCount \"+8\"", s);
			Assert.Contains("AirplaneName \"Fighter 15\"", s);
			// The lower buy badge, since the airplane is not owned.
			Assert.Contains("ImageAirplanePriceBackground image lowerBuyImage", s);
			Assert.Equal(new Color(0.7647f, 0.7764f, 1f), Tint("Airplane_fighter_15"));
			Assert.Contains("CityButton_foggyfield image cityfoggyfield", s);
			Assert.Contains("TextPrice \"$\"", s);
			// A refusal is logged at start for the last city, which the unpaid billing does not
			// own.
			Assert.Contains("purchase of foggyfield refused", p.Log.ToString());
			// One lit fuel image per unit: 4.
			Assert.Equal(4, Count(s, "ImageFuelLit(Clone)"));
			Assert.Contains("TextScoreRank \"Login\"", s);
			// Dragged to its right end, the city list shows the last city's picture and price badge.
			Assert.DoesNotContain("CityButton_winterpark image", s);
			// Two swipes from x 1900 to 100 scroll the list to its right end; one frame runs after
			// the last lift before the screen is read.
			s = p.Do("touch 1900 518", "drag 100 518", "lift", "touch 1900 518", "drag 100 518", "lift", "frames 1", "screen");
			// The screen text indents children under their parent, so this string also checks that
			// the badge and price sit inside the winterpark button.
			Assert.Contains("CityButton_winterpark image citywinterpark [button] size 420x320\n        ImagePriceBackground image upperBuyImage size 272x86\n          TextPrice \"$\"", s);
		}

		[Fact]
		public void M2_GroupAndAirplaneChoice()
		{
			using var p = Menu();
			// After a click on the small group's button, its cezna_172 entry is gone from the
			// screen.
			string closed = p.Do("click " + Small, "wait 1", "screen");
			Assert.Contains("\"+8\"", closed);
			Assert.DoesNotContain("Airplane_cezna_172", closed);
			p.Do("click AirplaneGroupButton_military", "wait 1", "click Airplane_fighter_15", "wait 1");
			// The chosen airplane takes the selection tint; the other military airplane stays
			// white.
			Assert.Equal(new Color(0.7647f, 0.7764f, 1f), Tint("Airplane_fighter_15"));
			Assert.Equal(Color.white, Tint("Airplane_zero_a6_mitshu"));
			// world lists the scene's objects, screen the UI.
			string world = p.Do("world"), s = p.Do("screen");
			Assert.Contains("_model/Body [MeshRenderer]", world);
			Assert.Contains("MenuShadow(Clone)/ShadowPlane [MeshRenderer]", world);
			// The preview model is shown at half scale.
			Assert.Equal(0.5f, GameObject.Find("_model").transform.localScale.x);
			Assert.Contains("TextScale \"1:15\"", s);
			// Play shows its buy variant while the airplane is unowned.
			Assert.Contains("btnPlay image play_buy", s);
		}

		[Fact]
		public void M3_CityChoice()
		{
			using (var p = Menu())
			{
				// A click on an unowned city leads to a purchase, refused here.
				p.Do("click CityButton_elfarobeach");
				Assert.Contains("purchase of elfarobeach refused", p.Log.ToString());
			}
			// Owned and saved as the last city, foggyfield opens with its mission list.
			using (var p = Menu(new PaidBilling("foggyfield"), "LASTCITY=foggyfield"))
			{
				var city = (RectTransform)GameObject.Find("CityButton_foggyfield").transform;
				string s = p.Do("screen");
				Assert.Equal(-78, city.anchoredPosition.x);
				Assert.Contains("Mission_Mission_01_foggyfield", s);
				Assert.Contains("ImageCityPlus", s);
				// A second click on the open city hides its missions, and its button moves from x
				// -78 to past 500.
				Assert.DoesNotContain("Mission_Mission_01", p.Do("click CityButton_foggyfield", "wait 1", "screen"));
				Assert.True(city.anchoredPosition.x > 500);
			}
			// The missions file path is built from the airplane and city names; with no file for
			// this pair, the log says so.
			using (var p = Menu(new PaidBilling("elfarobeach"), "LASTPLAYEDAIRPLANE=cezna_172", "LASTCITY=elfarobeach"))
				Assert.Contains("MISSIONS FILE : Menu/Data/Missions/cezna_172_elfarobeach_missions not found !", p.Log.ToString());
		}

		[Fact]
		public void M4_MissionChoice()
		{
			// Status keys join airplane, mission number and city, as in
			// ailerontrainner_Mission_01_bargteheide.
			const string key = "ailerontrainner_Mission_0";
			// Missions 1 to 3 get saved status values 1, 3 and 0.
			using var p = Menu(Paid(), key + "1_bargteheide=1", key + "2_bargteheide=3", key + "3_bargteheide=0");
			string s = p.Do("screen");
			Assert.Contains("AirportImageFrame image doneMissionSprite", s);
			Assert.Contains("AirportImageFrame image landDoneMissionSprite", s);
			// Two missions show a lock.
			Assert.Equal(2, Count(s, "ImageLocked(Clone)"));
			Assert.Contains("MissionNumber2 image 5", s);
			Assert.Contains("TextPlayMission \"Bargteheide - 03\"", s);
			// A click on mission 05 leaves mission 03 chosen, while one on mission 01 selects it.
			Assert.Contains("\"Bargteheide - 03\"", p.Do("click Mission_Mission_05_bargteheide", "screen"));
			Assert.Contains("\"Bargteheide - 01\"", p.Do("click Mission_Mission_01_bargteheide", "screen"));
		}

		[Fact]
		public void M5_PlayAndFreeFlight()
		{
			using (var p = Menu())
			{
				// Play with the default airplane unowned leads to its purchase, which is refused.
				p.Do("click btnPlay");
				Assert.Contains("purchase of ailerontrainner refused", p.Log.ToString());
			}
			// Owned but without fuel, Play opens the fuel panel instead.
			using (var p = Menu(Paid(), "currency_fuel=0"))
				Assert.Contains("ImageBuyFuel", p.Do("click btnPlay", "screen"));
			using (var p = Menu(Paid(), "currency_fuel=3", "LASTPLAYEDAIRPLANE=cezna_172"))
			{
				// The airplane clicked replaces the saved cezna_172 before Play.
				p.Do("click Airplane_ailerontrainner", "click btnPlay", "frames 1");
				Assert.Equal("GameScene", Engine.ActiveScene);
				// One unit is spent: 3 becomes 2.
				Assert.Equal(2, PlayerPrefsHelper.GetFuel());
				Assert.Equal("bargteheide", PlayerPrefs.GetString("LASTCITY"));
				Assert.Equal("ailerontrainner", PlayerPrefs.GetString("LASTPLAYEDAIRPLANE"));
				// Notification 1 is set 8 h ahead, 8 × 3600 = 28800 s.
				Assert.Contains(LocalNotification.scheduled, n => n.id == 1 && n.delay == 8 * 3600);
				Assert.Equal("Mission_01_bargteheide", TGGameManager.currentMission.name);
				Assert.Equal("ailerontrainner", TGGameManager.currentAirplane.name);
			}
			using (var p = Menu(Paid()))
			{
				// Free flight loads the game with a mission that has no objectives.
				p.Do("click btnFreeFlight", "frames 1");
				Assert.Equal("GameScene", Engine.ActiveScene);
				Assert.Empty(TGGameManager.currentMission.missionTypes);
			}
		}

		[Fact]
		public void M6_FuelPanel()
		{
			using var p = Menu();
			Assert.Contains("ImageBuyFuel", p.Do("click btnFuel", "screen"));
			// The watch-video button is disabled with the fresh TGAds that Play installs.
			Assert.False(Host.FindActive<Button>("BtnWatchVideo").enabled);
			p.Do("click btnBuyFullGas");
			Assert.Contains("purchase of fullgas refused", p.Log.ToString());
			Assert.DoesNotContain("ImageBuyFuel", p.Do("click btnCloseFuel", "screen"));
		}

		[Fact]
		public void M7_OffersPanel()
		{
			using var p = Menu();
			string s = p.Do("click btnOffers", "screen");
			// Each of the seven offers shows as a button whose image bears its own id.
			Assert.All(new[] { "packall", "packsmall", "packmilitary", "packcommercial", "europepack", "northamericapack", "premiumsubscribe" },
				id => Assert.Contains(id + " image " + id + " [button]", s));
			// No check marks while nothing is owned.
			Assert.DoesNotContain("ImageCheck", s);
			p.Do("click packsmall", "click btnRestore");
			Assert.Contains("purchase of packsmall refused", p.Log.ToString());
			// A restore with nothing owned is logged as such.
			Assert.Contains("nothing to restore", p.Log.ToString());
			Assert.DoesNotContain("OffersPanel", p.Do("click btnCloseOffers", "screen"));
		}

		[Fact]
		public void M8_BackButton()
		{
			using var p = Menu();
			Assert.Contains("QuitDialogPanel", p.Do("key Escape", "screen"));
			Assert.DoesNotContain("QuitDialogPanel", p.Do("key Escape", "screen"));
			// With the offers and fuel panels both open, one Escape leaves neither open and no
			// quit dialog shown.
			string s = p.Do("click btnOffers", "click btnFuel", "key Escape", "screen");
			Assert.DoesNotContain("OffersPanel", s);
			Assert.DoesNotContain("ImageBuyFuel", s);
			Assert.DoesNotContain("QuitDialogPanel", s);
			// Escape opens the quit dialog again, and its yes button asks the engine to quit.
			p.Do("key Escape", "click btnQuitYes");
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void M9_LeaderboardAndSocial()
		{
			using var p = Menu();
			p.Do("click btnRecord");
			// The record button logs that there is no leaderboard under the fresh TGSocial.
			Assert.Contains("no leaderboard", p.Log.ToString());
			// The social callback is called directly, and its name and texture show up on screen.
			TGTools.Social.onUpdatedSocialInformation(new Texture2D(2, 2) { name = "avatar" }, "Ace");
			string s = p.Do("screen");
			Assert.Contains("TextUsername \"Ace\"", s);
			Assert.Contains("ImageAvatar image avatar", s);
		}

		[Fact]
		public void M10_FuelOverTime()
		{
			// Five hours away after a play (both the menu's and PushController's times saved): paid once.
			string away = DateTime.Now.AddHours(-5).AddMinutes(-5).ToFileTime().ToString();
			// Times are saved as FileTime strings; 5 h 5 min away from 3 units gives 3 + 5 = 8,
			// one per whole hour.
			using var p = Menu(Paid(), "currency_fuel=3", "PUSHCHECK=1", "PUSHTIME=" + away, "timesaved_0=" + away, "timesaved_1=" + away);
			Assert.Equal(8, Count(p.Do("screen"), "ImageFuelLit(Clone)"));
			Assert.Equal(8, PlayerPrefsHelper.GetFuel());
			// PushController's reminder times, passed, are used up at the start.
			Assert.Equal("", PlayerPrefs.GetString("timesaved_0"));
			// A play spends one: one notification for the full tank in 3 h, and PushController's reminders, whose time is
			// kept where the next start looks for it.
			p.Do("click btnPlay");
			// The time written back is now, within a minute.
			Assert.InRange(DateTime.Now - DateTime.FromFileTime(long.Parse(PlayerPrefs.GetString("timesaved_0"))), TimeSpan.Zero, TimeSpan.FromMinutes(1));
			Assert.Single(LocalNotification.scheduled, n => n.delay == 3 * 3600);
			Assert.Contains(LocalNotification.scheduled, n => n.id == 1);
			Assert.Contains(LocalNotification.scheduled, n => n.id == 3);
			// A second play cancels notification 2.
			p.Do("click btnPlay");
			Assert.Contains("Notification 2 cancelled", p.Log.ToString());
			// A day and five hours away: all 29 hours count.
			string day = DateTime.Now.AddHours(-29).AddMinutes(-5).ToFileTime().ToString();
			// 29 h 5 min away: 3 + 29 = 32 units, not held at the 8 seen above.
			using (Menu(null, "currency_fuel=3", "PUSHCHECK=1", "PUSHTIME=" + day))
				Assert.Equal(32, PlayerPrefsHelper.GetFuel());
		}

		[Fact]
		public void M11_PurchaseDone()
		{
			// PaidBilling owning nothing, so every purchase goes through at once.
			using var p = Menu(new PaidBilling());
			string s = p.Do("screen");
			// The city shows owned with an empty price, so the start-up purchase that M1 saw
			// refused went through here.
			Assert.Contains(City + " image citybargteheide [button] size 420x320\n        ImagePriceBackground image upperOwnedImage size 152x86\n          TextPrice \"\"", s);
			Assert.Contains("Mission_Mission_01_bargteheide", p.Do("click " + City, "wait 2", "screen"));
			// The first Play buys the airplane, and the button then shows the plain play image.
			s = p.Do("click btnPlay", "screen");
			Assert.Contains("btnPlay image play [button]", s);
			Assert.Contains("ImageAirplanePriceBackground image lowerOwnedImage", s);
			// Premium subscription bought from the fuel panel shows, two frames later, as
			// purchased with no buy image.
			s = p.Do("click btnFuel", "click premiumsubscribe", "frames 2", "screen");
			Assert.Contains("ImagePurchased", s);
			Assert.DoesNotContain("ImageBuy image", s);
			s = p.Do("click btnCloseFuel", "click btnOffers", "click packsmall", "click btnCloseOffers", "click btnOffers", "screen");
			// A bought pack shows, once the offers are reopened, disabled with a check mark.
			Assert.Contains("packsmall image packsmall [button disabled] size 400x200\n        ImageCheck", s);
		}

		[Fact]
		public void M12_MotionAndSound()
		{
			using var p = Menu();
			var bg = Host.FindActive<RawImage>("BackgroundImage");
			var fake = GameObject.Find("FakeAirplane").transform;
			// The background's scroll and the fake airplane's angles are read before a second of
			// game time, and both must change.
			float x = bg.uvRect.x;
			Vector3 turn = fake.localEulerAngles;
			p.Do("wait 1");
			Assert.True(bg.uvRect.x > x);
			Assert.NotEqual(turn, fake.localEulerAngles);
			// Choosing an airplane plays the click sound, which the world text lists.
			Assert.Contains("ClickSound [audio click", p.Do("click Airplane_cezna_172", "world"));
		}
	}
}
