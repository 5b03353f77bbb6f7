// MenuScene: every object, template and prefab the menu scripts find or are handed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class MenuScene
	{
		/// <summary>
		/// Build's order matters: Art comes before Templates because the airplane template reads
		/// menu.lowerBuyImage. Push and Offers come before Play and Fuel, which take them as
		/// arguments. Later UI siblings draw over earlier ones, so the creation order also sets the
		/// stacking.
		/// </summary>
		public static void Build()
		{
			// MenuController sits on the canvas itself, and every section below fills fields on
			// this one component.
			var canvas = B.Canvas("Canvas").transform;
			var menu = canvas.gameObject.AddComponent<MenuController>();
			Art(menu);
			Templates(menu);
			// The background is made right after the canvas, so as an early sibling it is drawn
			// behind every list and button created after it.
			Background(canvas);
			// The two lists sit at y 300 and -250, and each plus image is placed at x -780 on its
			// list's height.
			Scroll<MenuContainerAirplaneGroups>("MenuContainerAirplaneGroups", canvas, 300);
			B.Image("ImageAirplanePlus", canvas, "ImageAirplanePlus", -780, 300, 80, 80);
			Scroll<MenuContainerCities>("MenuContainerCities", canvas, -250);
			B.Image("ImageCityPlus", canvas, "ImageCityPlus", -780, -250, 80, 80);
			// The offers panel and fuel panel are built before Play, which reads fuel.fuelOffers.
			// Fuel also needs offers so its premium button can route purchases through it.
			var push = Push();
			var offers = Offers(canvas, menu);
			var fuel = Fuel(canvas, menu, offers);
			Play(canvas, push, fuel);
			Social(canvas, menu);
			// There is a single scale button, passing index 0. The text, size, button and sprite
			// arrays are sized for that one entry.
			var scale = B.Button("btnScale", canvas, () => menu.btnSize(0), null, 0, 80, 200, 80);
			menu.txtSizesPlane = new[] { B.Text("TextScale", scale.transform) };
			menu.sizesPlane = new float[1];
			menu.buttonsScale = new[] { scale.gameObject };
			menu.scaleImgs = B.Sprites("scale_on", "scale_off");
			// Both subscribe buttons share the position (850, 600) and open the offers panel the
			// same way the offers button does.
			menu.iOSSubscriptionButton = B.Button("btnSubscribeIOS", canvas, () => offers.openCloseBtn(false), null, 850, 600).gameObject;
			menu.AndroidSubscriptionButton = B.Button("btnSubscribeAndroid", canvas, () => offers.openCloseBtn(false), null, 850, 600).gameObject;
			DownloadNow(canvas);
			// This moves the offers panel above everything made so far, including the subscribe
			// and download buttons. The two dialogs created after this line still draw above it.
			offers.offers.transform.SetAsLastSibling();
			// The error dialog starts with empty text. Dialog names its text "ErrorText" here and
			// "QuitText" below.
			var error = Dialog("ErrorDialogPanel", canvas, "");
			B.Button("btnCloseError", error.transform, () => error.SetActive(false), null, 0, -150);
			var quit = Dialog("QuitDialogPanel", canvas, "Quit the game?");
			B.Button("btnQuitYes", quit.transform, menu.QuitGame, null, -200, -150);
			B.Button("btnQuitNo", quit.transform, () => quit.SetActive(false), null, 200, -150);

			// The back-button handler is handed the four closable panels: offers, fuel, quit and
			// error.
			var back = B.Obj("DeviceBackButton").AddComponent<DeviceBackButton>();
			back.OffersScreen = offers.offers;
			back.FuelScreen = fuel.fuelOffers;
			back.CloseGameScreen = quit;
			back.ErrorDialogPanel = error;
			var click = B.Obj("ClickSound").AddComponent<AudioSource>();
			click.clip = new AudioClip { name = "click", length = 0.3f };
			// playOnAwake is off, so the click clip does not sound when the scene loads.
			click.playOnAwake = false;
			click.gameObject.AddComponent<ClickSound>().myAudioSource = click;
			B.Obj("InAppManager").AddComponent<InAppManager>();
			B.Canvas("CanvasBanner").gameObject.AddComponent<CanvasBannerCheck>();
			// The 3D preview comes last and lives outside both canvases.
			Preview();
		}

		/// The sprites the menu's dictionaries and buttons look up by name.
		static void Art(MenuController menu)
		{
			// airplaneTextures follows the order of AircraftPrefabs.Airplanes(), one sprite per
			// airplane, named "preview_" plus the airplane's name.
			menu.airplaneTextures = AircraftPrefabs.Airplanes().Select(a => B.Sprite("preview_" + a.name)).ToArray();
			var cities = new List<DefinitionCity>();
			// This reads the same cities file as World.Cities, so citiesTextures is indexed in
			// that city order. A city named Rome looks up the sprite "cityrome".
			ObjectDefinition.LoadXmlIntoList(Resources.Load<TextAsset>("Menu/Data/Cities/Cities").text, cities);
			menu.citiesTextures = cities.Select(c => B.Sprite("city" + c.name.ToLower())).ToArray();
			// The index equals the digit, so missionNumberSprites[7] is the sprite "7".
			menu.missionNumberSprites = B.Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9");
			menu.upperOwnedImage = B.Sprite("upperOwnedImage");
			menu.upperBuyImage = B.Sprite("upperBuyImage");
			menu.lowerOwnedImage = B.Sprite("lowerOwnedImage");
			menu.lowerBuyImage = B.Sprite("lowerBuyImage");
			menu.doneMissionSprite = B.Sprite("doneMissionSprite");
			menu.landDoneMissionSprite = B.Sprite("landDoneMissionSprite");
		}

		/// The button and container templates (prefab assets, kept out of the scene).
		static void Templates(MenuController menu)
		{
			// Each factory builds its object with a null parent, keeping it off the canvas. Each
			// button's onClick calls OnClick on a script added to the same object.
			menu.airplaneGroupButtonTemplate = B.Template("MenuScene/AirplaneGroupButton", () =>
			{
				var b = B.Button("AirplaneGroupButton", null, null, null, 0, 0, 400, 300);
				b.onClick.AddListener(b.gameObject.AddComponent<MenuButtonAirplaneGroup>().OnClick);
				B.Text("TextAirplaneCount", b.transform, "", 120, -100);
				return b.gameObject;
			});
			// The airplane button template stays local: only the airplanes container holds it
			// (airplaneTemplate), not MenuController.
			var airplane = B.Template("MenuScene/AirplaneButton", () =>
			{
				var b = B.Button("AirplaneButton", null, null, null, 0, 0, 400, 300);
				b.onClick.AddListener(b.gameObject.AddComponent<MenuButtonAirplane>().OnClick);
				B.Image("AirplaneImage", b.transform);
				// The price badge sits bottom-right and starts with the buy sprite. The
				// downloading icon is its child, so it moves and hides with the badge.
				var badge = B.Image("ImageAirplanePriceBackground", b.transform, null, 120, -110, 150, 70);
				badge.sprite = menu.lowerBuyImage;
				B.Image("ImageDownloading", badge.transform, "ImageDownloading", 0, 0, 50, 50);
				B.Text("AirplaneName", b.transform, "", 0, 120);
				return b.gameObject;
			});
			menu.airplanesContainerTemplate = B.Template("MenuScene/MenuContainerAirplanes", () =>
			{
				var c = Scroll<MenuContainerAirplanes>("MenuContainerAirplanes", null, 0);
				c.airplaneTemplate = airplane;
				return c.gameObject;
			});
			menu.cityButtonTemplate = B.Template("MenuScene/CityButton", () =>
			{
				var b = B.Button("CityButton", null, null, null, 0, 0, 420, 320);
				b.onClick.AddListener(b.gameObject.AddComponent<MenuButtonCity>().OnClick);
				// TextPrice is nested inside ImagePriceBackground rather than the button.
				B.Text("TextPrice", B.Image("ImagePriceBackground", b.transform).transform);
				return b.gameObject;
			});
			var mission = B.Template("MenuScene/MissionButton", () =>
			{
				var b = B.Button("MissionButton", null, null, null, 0, 0, 300, 300);
				b.onClick.AddListener(b.gameObject.AddComponent<MenuButtonMission>().OnClick);
				B.Image("AirportImageFrame", b.transform, "AirportImageFrame", 0, 0, 300, 300);
				// Two digit images stand side by side at x -40 and 40 over the airport frame.
				B.Image("MissionNumber1", b.transform, null, -40, 0, 80, 120);
				B.Image("MissionNumber2", b.transform, null, 40, 0, 80, 120);
				return b.gameObject;
			});
			menu.missionsContainerTemplate = B.Template("MenuScene/MenuContainerMissions", () =>
			{
				var c = Scroll<MenuContainerMissions>("MenuContainerMissions", null, 0);
				c.missionTemplate = mission;
				return c.gameObject;
			});
			menu.lockedImagePrefab = B.Template("MenuScene/ImageLocked", () => B.Image("ImageLocked", null, "ImageLocked").gameObject);
		}

		/// A horizontal scroll list with the script T that fills it: its content spans the view and its offsetMax
		/// (set by T) is the length hidden to the right. A scroll tells T's OnDrag, which shows the buttons come in view.
		static T Scroll<T>(string name, Transform parent, float y) where T : Component
		{
			// The list spans the screen's width and is 400 tall. The content, anchored 0 to 1 on
			// both axes with zero size, exactly fills the view. Its pivot at x 0 makes it grow to
			// the right of the left edge.
			var go = B.UI(name, parent, 0, y, Screen.width, 400);
			var content = (RectTransform)B.UI("Content", go.transform, 0, 0, 0, 0).transform;
			content.anchorMin = Vector2.zero;
			content.anchorMax = Vector2.one;
			content.pivot = new Vector2(0, 0.5f);
			var scroll = go.AddComponent<ScrollRect>();
			scroll.content = content;
			scroll.vertical = false;
			var list = go.AddComponent<T>();
			// OnDrag is bound by name: T needs a parameterless OnDrag, or CreateDelegate throws
			// while building. The listener is persistent, so it is stored with the object,
			// including in the container templates. The scroll's Vector2 value is not passed on.
			scroll.onValueChanged.AddVoidPersistentListener((UnityEngine.Events.UnityAction)System.Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), list, "OnDrag"));
			return list;
		}

		static void Background(Transform canvas)
		{
			// The background is full-screen, and BackgroundMenuMovement moves its texture at
			// scrollSpeed 0.02.
			var bg = B.UI("BackgroundImage", canvas, 0, 0, Screen.width, Screen.height).AddComponent<RawImage>();
			bg.texture = new Texture2D(2, 2) { name = "menu_background" };
			var move = bg.gameObject.AddComponent<BackgroundMenuMovement>();
			move.background = bg;
			move.scrollSpeed = 0.02f;
			var fake = B.Image("FakeAirplane", canvas, "fake_airplane", 300, 0, 600, 300);
			fake.gameObject.AddComponent<FakeAirplaneMovement>();
		}

		/// The fuel button: its lit bars and the buy-fuel panel.
		static ButtonFuel Fuel(Transform canvas, MenuController menu, ButtonOffers offers)
		{
			// The fuel button sits at (-700, 620). Its panel is a child offset by (700, -620),
			// which puts it at the canvas centre: -700 + 700 = 0 and 620 - 620 = 0.
			var b = B.Button("btnFuel", canvas, null, null, -700, 620, 300, 100);
			var fuel = b.gameObject.AddComponent<ButtonFuel>();
			b.onClick.AddListener(() => fuel.openCloseBtn(false));
			menu.buttonFuelImg = b.gameObject;
			fuel.litFuelPrefab = B.Template("MenuScene/ImageFuelLit", () => B.Image("ImageFuelLit", null, "ImageFuelLit", 0, 0, 24, 40).gameObject);
			var panel = B.Image("ImageBuyFuel", b.transform, "ImageBuyFuel", 700, -620, 1200, 900).gameObject;
			var inner = B.Image("ImagePanel", panel.transform, "ImagePanel", 0, 0, 1000, 700).transform;
			B.Button("BtnWatchVideo", inner, fuel.rewarded, null, -300, 0);
			B.Button("btnBuyFullGas", inner, fuel.buyFuel, null, 0, 0);
			// The premium button is named after the subscription product id, the same as the
			// seventh offers item. CheckButtonPurchased works with its ImageBuy and ImagePurchased
			// children.
			var premium = B.Button(InAppManager.IAP_PREMIUM_SUBSCRIBE, inner, null, null, 300, 0);
			B.Image("ImageBuy", premium.transform, "ImageBuy");
			B.Image("ImagePurchased", premium.transform, "ImagePurchased");
			premium.gameObject.AddComponent<CheckButtonPurchased>();
			premium.onClick.AddListener(() => offers.purchases(premium));
			B.Button("btnCloseFuel", panel.transform, () => fuel.openCloseBtn(true), null, 500, 400);
			fuel.fuelOffers = panel;
			return fuel;
		}

		/// The offers button and its panel: one item a product id (child 0 of the panel holds them).
		static ButtonOffers Offers(Transform canvas, MenuController menu)
		{
			var b = B.Button("btnOffers", canvas, null, null, -350, 620, 250, 100);
			var offers = b.gameObject.AddComponent<ButtonOffers>();
			b.onClick.AddListener(() => offers.openCloseBtn(false));
			menu.offerButton = b.gameObject;
			// Unlike the fuel panel, this panel is a child of the canvas, not the button, and it
			// is hidden at the end.
			var panel = B.Image("OffersPanel", canvas, "OffersPanel", 0, 0, 1600, 1100).gameObject;
			var items = B.UI("Items", panel.transform, 0, 100, 1400, 800).transform;
			string[] ids = { InAppManager.IAP_ALL_PRODUCTS, InAppManager.IAP_PACK_SMALL, InAppManager.IAP_PACK_MILITARY, InAppManager.IAP_PACK_COMMERCIAL,
				InAppManager.IAP_PACK_EUROPE, InAppManager.IAP_PACK_AMERICA, InAppManager.IAP_PREMIUM_SUBSCRIBE };
			// The items form a three-column grid: x = -450 + 450*(i%3) and y = 250 - 250*(i/3).
			// For example, i = 4 gives (0, 0), and i = 6 gives (-450, -250), alone on a third row.
			for (int i = 0; i < ids.Length; i++)
			{
				// item is declared inside the loop, so each click lambda captures its own button.
				// The check mark starts hidden.
				var item = B.Button(ids[i], items, null, null, -450 + 450 * (i % 3), 250 - 250 * (i / 3), 400, 200);
				B.Image("ImageCheck", item.transform, "ImageCheck", 150, 50, 60, 60).gameObject.SetActive(false);
				item.onClick.AddListener(() => offers.purchases(item));
			}
			B.Button("btnRestore", panel.transform, offers.restore, null, -300, -450);
			B.Button("btnCloseOffers", panel.transform, () => offers.openCloseBtn(true), null, 700, 500);
			panel.SetActive(false);
			offers.offers = panel;
			return offers;
		}

		/// Play and free flight (each also lets PushController schedule its reminders).
		static void Play(Transform canvas, PushController push, ButtonFuel fuel)
		{
			var b = B.Button("btnPlay", canvas, null, null, 750, -620, 400, 160);
			var play = b.gameObject.AddComponent<ButtonPlay>();
			play.ownedSprite = B.Sprite("play");
			play.downloadSprite = B.Sprite("play_download");
			play.buySprite = B.Sprite("play_buy");
			play.FuelOffer = fuel.fuelOffers;
			B.Text("TextButtonPlay", b.transform);
			B.Text("TextPlayMission", b.transform, "", 0, -60);
			b.onClick.AddListener(play.Play);
			b.onClick.AddListener(push.OnButtonClicked);
			var ff = B.Button("btnFreeFlight", canvas, null, null, 300, -620, 400, 160);
			// The free-flight text belongs to ButtonPlay, even though it sits on the free-flight
			// button.
			play.freeFlightText = B.Text("TextFreeFlight", ff.transform);
			ff.onClick.AddListener(ff.gameObject.AddComponent<ButtonFreeFlight>().OnClick);
			ff.onClick.AddListener(push.OnButtonClicked);
		}

		static PushController Push()
		{
			var p = B.Obj("PushController").AddComponent<PushController>();
			p.sound = p.vibrate = p.lights = true;
			// The fuel refill and its full-tank notification are MenuController's: these reminders pay nothing.
			p.idPush = new[] { 2, 3 };
			// 24*3600 = 86400 seconds (one day) and 3*24*3600 = 259200 seconds (three days). These
			// arrays run in parallel with idPush, title, message, hasReward and
			// resetCheckIfNotTimed, each two long.
			p.timeInSeconds = new long[] { 24 * 3600, 3 * 24 * 3600 };
			p.title = new[] { "Fly today", "Come back" };
			p.message = new[] { "A new day to fly: your airplanes are ready!", "Your airplanes miss you: come and fly!" };
			p.hasReward = new[] { false, false };
			p.resetCheckIfNotTimed = new[] { true, false };
			return p;
		}

		static void Social(Transform canvas, MenuController menu)
		{
			// The avatar sits on the left, three text lines at y 50, 0 and -50, and two small
			// buttons on the right.
			var panel = B.UI("SocialPanel", canvas, -700, 450, 500, 200).transform;
			menu.socialAvatar = B.UI("ImageAvatar", panel, -180, 0, 120, 120).AddComponent<RawImage>();
			menu.socialUsername = B.Text("TextUsername", panel, "", 60, 50);
			menu.socialFlightHours = B.Text("TextFlightHours", panel, "", 60, 0);
			menu.userScoreRank = B.Text("TextScoreRank", panel, "", 60, -50);
			B.Button("btnRecord", panel, menu.OpenRecordScreen, null, 200, -50, 80, 80);
			// The login button gets no listener here; only its object is handed to MenuController.
			menu.socialButton = B.Button("btnSocialLogin", panel, null, null, 200, 50, 80, 80).gameObject;
		}

		static void DownloadNow(Transform canvas)
		{
			var go = B.UI("DownloadNowButton", canvas, 850, 450, 300, 100);
			var d = go.AddComponent<DownloadNowButton>();
			// Each button opens its store's page through DownloadNowButton.OpenURL.
			d.buttonIOS = B.Button("btnDownloadIOS", go.transform, () => d.OpenURL("https://apps.apple.com/")).gameObject;
			d.buttonAndroid = B.Button("btnDownloadAndroid", go.transform, () => d.OpenURL("https://play.google.com/store/apps")).gameObject;
		}

		static GameObject Dialog(string name, Transform canvas, string text)
		{
			// The panel's object and its sprite share the dialog's name. The text sits 80 above
			// centre, and callers place their buttons at y -150.
			var panel = B.Image(name, canvas, name, 0, 0, 1000, 500).gameObject;
			B.Text(name.Replace("DialogPanel", "Text"), panel.transform, text, 0, 80);
			return panel;
		}

		/// The 3D preview: the spot AircraftsPrefab puts the chosen airplane on, its shadow, camera and light.
		static void Preview()
		{
			var spot = B.Obj("AircraftsPrefab").AddComponent<AircraftsPrefab>();
			// Fifteen x offsets, all left at zero.
			spot.aircraftsPrefabsXoffset = new float[15];
			spot.shadow = B.Template("MenuScene/MenuShadow", () =>
			{
				var root = B.Obj("MenuShadow");
				// The shadow camera looks from 5 units up, with an orthographic view.
				B.Obj("ShadowCamera", root.transform, new Vector3(0, 5, 0)).AddComponent<Camera>().orthographic = true;
				var plane = B.Obj("ShadowPlane", root.transform);
				plane.AddComponent<MeshRenderer>();
				plane.AddComponent<MenuShadow>();
				return root;
			});
			// The main camera is placed at (0, 3, -12) and turned to face the world origin.
			var cam = B.Obj("Main Camera", null, new Vector3(0, 3, -12)).AddComponent<Camera>();
			cam.tag = "MainCamera";
			cam.transform.LookAt(Vector3.zero);
			B.Obj("Directional Light").AddComponent<Light>().transform.rotation = Quaternion.Euler(50, -30, 0);
		}
	}
}
