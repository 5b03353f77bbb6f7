using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	public Text[] txtSizesPlane;
	public float[] sizesPlane;
	public GameObject offerButton;
	public GameObject buttonFuelImg;
	public GameObject[] buttonsScale;
	public Sprite[] scaleImgs;

	//template do grupo de avião
	public GameObject airplaneGroupButtonTemplate;
	//template da cidade
	public GameObject cityButtonTemplate;

	//template do componente de instanciação de avião
	public GameObject airplanesContainerTemplate;
	//template do componente de instanciação dos cenários
	public GameObject missionsContainerTemplate;

	public GameObject lockedImagePrefab;

	private GameObject errorMessage, quitMessage;
    [HideInInspector]
    public bool hasMultipleAirplaneGroups;
   
	public GameObject socialButton;

	//array de texturas dos aviões
	public Sprite[] airplaneTextures;
	//array de texturas das cidades
	public Sprite[] citiesTextures;

    //missões pela ordem
    public Sprite[] missionNumberSprites;

	//sprites dos botões de aviões
	public Sprite upperOwnedImage;
	public Sprite upperBuyImage;
	public Sprite lowerOwnedImage;
	public Sprite lowerBuyImage;
	public Sprite doneMissionSprite;
	public Sprite landDoneMissionSprite;

	//dicionários de referência de texturas
	[HideInInspector]
	public Dictionary<string,Sprite> airplaneTexturesDictionary;
	[HideInInspector]
	public Dictionary<string,Sprite> citiesTexturesDictionary;

	//lista das definições de cidade que serão carregadas de cities.xml
	// listar as orders de cidade vindas do XML e ordenar as cidades na UI
	[HideInInspector]
	public static List<DefinitionCity> citiesDefinitions;

	//variáveis que definem o total de pixels entre os botões de aviões e cenários
	[HideInInspector]
	public int leftOffsetPixels;
	[HideInInspector]
	public int canvasX;

	[HideInInspector]
    public GameObject imageCityPlus;

    [HideInInspector]
    public Dictionary<string, MenuButtonCity> citiesButtonsBundles;
	[HideInInspector]
	public Dictionary<string, MenuButtonAirplane> airplanesButtonsBundles;	
	private ButtonPlay buttonPlay;

	private bool enableInAppCallback;

	[HideInInspector]
	public GameObject offerScreen;
	[HideInInspector]
	public GameObject fuelScreen;
	[HideInInspector]
	public GameObject errormessage;


	//iOS e Android devem ter diferentes configurações de tela principal
	public GameObject iOSSubscriptionButton;
	public GameObject AndroidSubscriptionButton;

	public Text socialUsername;
	public Text socialFlightHours;
	public RawImage socialAvatar;

	public Text userScoreRank;

	void OnDestroy ()
	{
		if (TGTools.Billing != null) {
			TGTools.Billing.onPurchasedInApp -= UpdatePurchaseInfo;
		}

		if (TGTools.Social != null) {
			TGTools.Social.onUpdatedSocialInformation -= Social_OnUpdatedSocialInformation;

		}

	}

	public static string GetFormattedTime (float totaltime, bool remove0Hour = false)
	{
		float totalHours = totaltime / 60.0f / 60.0f;
		float hour = Mathf.Floor (totalHours);

		float aftervirgula = totalHours - hour;

		float restominutes = aftervirgula * 60.0f;

		if (hour == 0 && restominutes < 1) {
			return "00m" + ((int)totaltime).ToString ("D2") + "s";

		} else if (remove0Hour && (int)hour == 0) {
			return ((int)restominutes).ToString ("D2") + "m";

		} else {
			return ((int)hour).ToString ("D2") + "h" + ((int)restominutes).ToString ("D2") + "m";
		}
	}

	private void Social_OnUpdatedSocialInformation (Texture2D uavatar, string uname)
	{
		if (uavatar != null) {
			socialAvatar.texture = uavatar;
		}

		if (uname != null && uname.Trim () != string.Empty) {
			socialUsername.text = uname;
		}
	}

	private void Start ()
	{

		socialAvatar.texture = TGTools.Social.GetUserAvatar ();
		socialUsername.text = TGTools.Social.GetUserName ();

		if (!TGTools.Social.userIsLoggedIn) {
			userScoreRank.text = "Login";
		} else {
			userScoreRank.text = GetFormattedTime (TGTools.Social.GetUserHighScore ().score_number);
		}

		if (TGTools.Social.GetUserHighScore ().rank != System.Int32.MaxValue) {
			userScoreRank.text += " rank #" + TGTools.Social.GetUserHighScore ().rank;
		} 

		socialButton.SetActive (TGTools.isMobilePlatform ());


		TGTools.Social.onUpdatedSocialInformation += Social_OnUpdatedSocialInformation;


		//registra evento de callback de compra de itens pelo billing
		TGTools.Billing.onPurchasedInApp += UpdatePurchaseInfo;

		TGTools.Ads.HideBanner ();

		if (TGTools.Billing.IsPurchased ("packall")) {
			offerButton.SetActive (false);
		}

		if (TGTools.Billing.IsPurchased (InAppManager.IAP_PREMIUM_SUBSCRIBE) == true) {
			buttonFuelImg.SetActive (false);
		}

		checkPush ();
	}

	//faz quit do jogo
	public void QuitGame ()
	{
		Application.Quit ();
	}

	private void ShowInterstitial ()
	{
	}

	//método chamado no Awake da MenuScene
	private void Awake ()
	{
		errorMessage = GameObject.Find ("ErrorDialogPanel");
		errorMessage.SetActive (false);
		quitMessage = GameObject.Find ("QuitDialogPanel");
		quitMessage.SetActive (false);
		TGTools.Ads.HideBanner ();

		enableInAppCallback = false;
		buttonPlay = FindObjectOfType<ButtonPlay> ();

		imageCityPlus = GameObject.Find ("ImageCityPlus");
		imageCityPlus.SetActive (false);


		//instancia os dicionários
		airplaneTexturesDictionary = new Dictionary<string, Sprite> ();
		citiesTexturesDictionary = new Dictionary<string, Sprite> ();
		citiesButtonsBundles = new Dictionary<string, MenuButtonCity> ();
		airplanesButtonsBundles = new Dictionary<string, MenuButtonAirplane> ();

		//popula o dicionário de imagens de avião
		for (int i = 0; i < airplaneTextures.Length; i++) {
			airplaneTexturesDictionary.Add (airplaneTextures [i].name.ToLower ().Trim (), airplaneTextures [i]);
		}

		//popula o dicionário de imagens de cidades
		for (int i = 0; i < citiesTextures.Length; i++) {
			citiesTexturesDictionary.Add (citiesTextures [i].name.ToLower ().Trim (), citiesTextures [i]);
		}

		//certifica que o jogo não está pausado
		TGTools.PauseGame (false);

		//seta distância entre os componentes de aviões
		leftOffsetPixels = -78;

		CanvasScaler cs = GetComponent <CanvasScaler>();
		canvasX = (int)cs.referenceResolution.x;

		//carrega definições de cidades do XML
		citiesDefinitions = new List<DefinitionCity> ();
		TextAsset citiesXML = Resources.Load<TextAsset> ("Menu/Data/Cities/Cities");
		ObjectDefinition.LoadXmlIntoList<DefinitionCity> (citiesXML.text, citiesDefinitions);
		//agora odena por ordem de menu, para ser ordenadas na UI
		citiesDefinitions.Sort ((DefinitionCity city1, DefinitionCity city2) => {
			return city1.menuOrder.CompareTo (city2.menuOrder);
		});



		//inicializa os componentes que servem como container de instâncias
		FindObjectOfType<MenuContainerAirplaneGroups> ().LoadAirplaneGroups (leftOffsetPixels, canvasX);
		FindObjectOfType<MenuContainerCities> ().LoadCities (leftOffsetPixels, canvasX);



		enableInAppCallback = true;

		this.iOSSubscriptionButton.SetActive (false);
		this.AndroidSubscriptionButton.SetActive (true);

	}

	//retorna o Nome do avião selecionado
	public string GetSelectedAirplaneName ()
	{
		return buttonPlay.GetSelectedAirplane ();
	}

	//usado para mostrar mensagens de erro e avisar o usuário na MenuScene
	public void ShowErrorMessage (string message)
	{
		errorMessage.SetActive (true);
		errorMessage.transform.GetComponentInChildren<Text> ().text = message;
	}

	public void UpdatePurchaseInfo (string bundleId)
	{
		if (enableInAppCallback) {
			if (citiesButtonsBundles.ContainsKey (bundleId)) {
				citiesButtonsBundles [bundleId].SetItemPurchased ();
			} else if (airplanesButtonsBundles.ContainsKey (bundleId)) {
				airplanesButtonsBundles [bundleId].SetItemPurchased ();
			}
		}
		
	}


	#region Push Notification

	/// <summary>
	/// Função chamada quando jogador fecha app
	/// </summary>
	public void setPush ()
	{
		//seta prefs da outra vez que fechou o jogo
		if (PlayerPrefs.GetInt ("PUSHCHECK") == 1) {
			LocalNotification.CancelNotification (1);
		} else {
			PlayerPrefs.SetInt ("PUSHCHECK", 1);
		}

		//acha diferença entre o saldo gasto menos o placeholder
		//gashpush esta menos 10 pq chama a tela e da acréssimo de 1
		PlayerPrefs.SetInt ("PUSHGAS", (int)(TGTools.Billing.GetCurrencyAmount (TGInAppsCurrencyName.GAS) - 10) * -1);

		//pega o saldo e transforma em segundos
		int endpush = PlayerPrefs.GetInt ("PUSHGAS") * 3600;

		if (endpush > 0) {
			LocalNotification.SendNotification (1, //id da notificação caso queira cancelar
					endpush, "RC Flight Simulator", "Your fuel is complete! come back now to play RC Flight Simulator.", new Color32 (0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
		}

		//guarda quando o jogo foi fechado
		long time = System.DateTime.Now.ToFileTime ();
		string stime = time.ToString ();
		PlayerPrefs.SetString ("PUSHTIME", stime);
	}

	/// <summary>
	/// Função chamada quando abre jogo.
	/// </summary>
	private void checkPush ()
	{
		if (PlayerPrefs.GetInt ("PUSHCHECK") == 1) {


			//comparação de datas
			String saida = PlayerPrefs.GetString ("PUSHTIME");
			long agora = System.DateTime.Now.ToFileTime ();	

			if (saida == string.Empty) {
				saida = agora.ToString ();
			}

			long sair = long.Parse (saida);
			TimeSpan ret = System.DateTime.FromFileTime (agora).Subtract (System.DateTime.FromFileTime (sair));

			PlayerPrefs.SetInt ("PUSHCHECK", 0);
			TGTools.Billing.AddCurrencyAmount (TGInAppsCurrencyName.GAS, (float)(int)ret.TotalHours);
	
			ButtonFuel bf = FindObjectOfType<ButtonFuel> ();
			if (bf != null) {
				bf.UpdateFuel ();
			}
		}
	}

	public void btnSize (int clickedId)
	{
	}

	#endregion

	public void OpenRecordScreen ()
	{
		TGTools.Social.ShowLeaderboard ();
	}
}
