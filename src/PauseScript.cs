/*
 * Pause menu panel. Activating it pauses the game, hides the joysticks and the mission panel, and
 * shows the control widgets that match the static useArrows flag. EnableJoystickImage and
 * EnableKeyboard switch that flag and store the choice in PlayerPrefs under "keyboardJoystick".
 * ResumeGame undoes the pause, restores the time scale saved in OnEnable, and maps the PlayerPrefs
 * "Control" value to MissionController.controlMode. Yestomenu finishes the mission through
 * TGGameManager when MissionController has set missionCompleted, and otherwise loads MenuScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour
{
    public GameObject[] joysticks;

    public GameObject leavepanel;
    Vector2 startsize;

    /// <summary>
    /// Set by MissionController when every manoeuvre is done before landing; cleared there in the
    /// landed case and in Yestomenu.
    /// </summary>
    public static bool missionCompleted;

    AircraftInfo aircraft;

    TGGameManager tgGameManager;

    float TimeScaleSave;
    
    Vector3 finishPoint;

    public GameObject panelMission;
    public Image[] joysticksImgs;
    public MeshRenderer[] joystickMeshs;
    public GameObject setaDireita;
    public GameObject setaEsquerda;
    public GameObject botaoAtivaTeclado;
    public GameObject botaoAtivaJoystick;
    public GameObject modosDeControle;
    public GameObject imagemTeclado;

    // Variável estática para armazenar o estado do controle: true para setas, false para teclado
    public static bool useArrows;

    // Método para garantir que as setas não mostrem uma imagem ruim quando acessadas pelo menu pausa
    private bool joystickEnabled = false;  // Estado inicial para manter as setas conforme o estado atual de controle

    public GameObject controlsButton;

    // Método chamado quando o usuário escolhe usar o Joystick
    public void EnableJoystickImage()
    {
        joystickEnabled = false;
        // Atualiza a variável estática para refletir a escolha do usuário
        useArrows = true;

        setaDireita.SetActive(joystickEnabled);
        setaEsquerda.SetActive(joystickEnabled);

        if (botaoAtivaTeclado != null)
        {
            botaoAtivaTeclado.SetActive(!joystickEnabled);
        }

        if (botaoAtivaJoystick != null)
        {
            botaoAtivaJoystick.SetActive(!joystickEnabled);
        }

        modosDeControle.SetActive(joystickEnabled);

        if (imagemTeclado != null)
        {
            imagemTeclado.SetActive(false);
        }
        // Zeroes the left joystick's static throttle so no leftover input carries into the new
        // control scheme.
        Joystick3DLeft.JoyThrottle = 0;
        Joystick3DLeft.JoyThrottle = 0;
        // Torna os ícones dos joysticks invisíveis
        for (int i = 0; i < joysticksImgs.Length; i++)
        {
            joysticksImgs[i].enabled = joystickEnabled;
        }
        for (int i = 0; i < joystickMeshs.Length; i++)
        {
            joystickMeshs[i].enabled = joystickEnabled;
        }
        // Deactivated without a null check, unlike the guarded calls above.
        botaoAtivaTeclado.SetActive(false);
        botaoAtivaJoystick.SetActive(false);

        // Grava no PlayerPrefs, 0 o controle selecionado
        PlayerPrefs.SetInt("keyboardJoystick", 0);
    }

    // Método chamado quando o usuário escolhe usar o Teclado
    public void EnableKeyboard()
    {
        joystickEnabled = false;
        // Atualiza a variável estática para refletir a escolha do usuário
        useArrows = false;

        setaDireita.SetActive(joystickEnabled);
        setaEsquerda.SetActive(joystickEnabled);
        botaoAtivaTeclado.SetActive(joystickEnabled);

        botaoAtivaJoystick.SetActive(joystickEnabled);

        modosDeControle.SetActive(joystickEnabled);

        imagemTeclado.SetActive(true);

        //sprites para ativar não aparece para nao acessar o null
        botaoAtivaTeclado.SetActive(false);
        botaoAtivaJoystick.SetActive(false);

        // Torna os ícones dos joysticks invisíveis
        for (int i = 0; i < joysticksImgs.Length; i++)
        {
            joysticksImgs[i].enabled = joystickEnabled;
        }
        for (int i = 0; i < joystickMeshs.Length; i++)
        {
            joystickMeshs[i].enabled = joystickEnabled;
        }
        // Grava no PlayerPrefs, 1 o controle selecionado
        PlayerPrefs.SetInt("keyboardJoystick", 1);
    }


    /// <summary>
    /// Runs each time the panel becomes active; the time scale is saved before TGTools.PauseGame so
    /// that ResumeGame can restore it.
    /// </summary>
    void OnEnable()
    {
        panelMission.SetActive(false);
        TimeScaleSave = Time.timeScale;
        for (int i = 0; i < joysticks.Length; i++)
        {
            joysticks[i].SetActive(false);
        }
        if (useArrows == true)
        {
            setaDireita.SetActive(true);
            setaEsquerda.SetActive(true);
            modosDeControle.SetActive(true);


            if (imagemTeclado != null)
            {
                imagemTeclado.SetActive(false);
                botaoAtivaJoystick.SetActive(false);
                botaoAtivaTeclado.SetActive(false);

            }
        }
        else if (useArrows == false)
        {
            setaDireita.SetActive(false);
            setaEsquerda.SetActive(false);
            modosDeControle.SetActive(false);

            if (imagemTeclado != null)
            {
                imagemTeclado.SetActive(true);
                botaoAtivaJoystick.SetActive(false);
                botaoAtivaTeclado.SetActive(false);
            }
        }

        // The game is paused after the widgets are set, with MuteAudio called with false.
        TGTools.PauseGame(true);
        TGTools.MuteAudio(false);
    }

    /// <summary>
    /// Hides the banner and only asks for confirmation; Notomenu closes the prompt and Yestomenu
    /// acts on it.
    /// </summary>
    public void BackToMenu()
    {
        Debug.Log("PauseScript BackToMenu() HideBanner");
        TGTools.Ads.HideBanner();
        leavepanel.SetActive(true);
    }

    public void Yestomenu()
    {

        // The completed branch finishes the mission with landed set to false and resets the time
        // scale after the call.
        if (missionCompleted)
        {
            missionCompleted = false;
            Debug.Log("entrou 01");
            TGGameManager tgmanager = FindObjectOfType<TGGameManager>();
            tgmanager.FinishMission(true, false);
            Time.timeScale = 1;
        }
        else if (!missionCompleted)
        {
            Time.timeScale = 1;
            Debug.Log("entrou 02");
            TGTools.PauseGame(false);
            Debug.Log("PauseScript Yestomenu() HideBanner");

            TGTools.Ads.HideBanner();
            Time.timeScale = 1;
            TGTools.LoadScene("MenuScene");
        }
    }

    public void Notomenu()
    {
        leavepanel.SetActive(false);
    }

    /// <summary>
    /// Restores the joysticks and the mission panel, then the time scale saved in OnEnable.
    /// </summary>
    public void ResumeGame()
    {
        panelMission.SetActive(true);
        TGTools.Ads.ShowBanner();
        TGTools.PauseGame(false);
        for (int i = 0; i < joysticks.Length; i++)
        {
            joysticks[i].SetActive(true);
        }
        this.gameObject.SetActive(false);
        leavepanel.SetActive(false);

        Time.timeScale = TimeScaleSave;
        this.gameObject.SetActive(false);

        joystickEnabled = false;
        setaDireita.SetActive(joystickEnabled);
        setaEsquerda.SetActive(joystickEnabled);

        if (botaoAtivaTeclado != null)
        {
            botaoAtivaTeclado.SetActive(joystickEnabled);
            botaoAtivaJoystick.SetActive(joystickEnabled);
        }

        modosDeControle.SetActive(joystickEnabled);

        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved value the mode is
        // MirrorDefaultVariation. The mapping is 0 to MirrorDefaultVariation, 1 to DefaultMode, 2
        // to MirrorDefault and 3 to DefaultVariation; any other value leaves controlMode
        // unchanged.
        int control = PlayerPrefs.GetInt("Control");
        if (control == 0)
        {
            MissionController.controlMode = MissionController.ControlMode.MirrorDefaultVariation;
        }
        else if (control == 1)
        {
            MissionController.controlMode = MissionController.ControlMode.DefaultMode;
        }
        else if (control == 2)
        {
            MissionController.controlMode = MissionController.ControlMode.MirrorDefault;
        }
        else if (control == 3)
        {
            MissionController.controlMode = MissionController.ControlMode.DefaultVariation;
        }
    }
}
