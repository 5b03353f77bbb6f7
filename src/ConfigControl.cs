/*
 * Switches flight input between on-screen joysticks and the keyboard. EnableJoystickImage and
 * EnableKeyboard set the arrows, mode panel, keyboard image and joystick renderers, publish the
 * choice through PauseScript.useArrows, and save keyboardJoystick as 0 or 1. Start always selects
 * joystick mode, whatever was saved. hideControls only turns off the joystick images and meshes,
 * leaving the other objects and the preference untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigControl : MonoBehaviour {

    public Image[] joysticksImgs;
       public MeshRenderer[] joystickMeshs;
    public GameObject setaDireita;
    public GameObject setaEsquerda;
    public GameObject botaoAtivaTeclado;
    public GameObject botaoAtivaJoystick;
    public GameObject modosDeControle;
    public GameObject imagemTeclado;
    bool joystickEnabled;
    public GameObject doneButton;

	// Use this for initialization
	void Start () {
        EnableJoystickImage();
    }

    public void EnableJoystickImage()
    {
        joystickEnabled = true;
        doneButton.SetActive(true);
        PauseScript.useArrows = joystickEnabled;
        setaDireita.SetActive(joystickEnabled);
        setaEsquerda.SetActive(joystickEnabled);
        // Only in this method are these four objects optional; a null one is skipped.
        if (botaoAtivaTeclado != null) {
            botaoAtivaTeclado.SetActive(!joystickEnabled);
        }
        if (botaoAtivaJoystick != null)
        {
            botaoAtivaJoystick.SetActive(!joystickEnabled);
        }
        if (modosDeControle != null)
        {
            modosDeControle.SetActive(joystickEnabled);
        }
        if (imagemTeclado != null)
        {
            imagemTeclado.SetActive(false);
        }
        // Zeroes the left stick's static throttle so the joysticks start from no throttle.
        Joystick3DLeft.JoyThrottle = 0;
        Joystick3DLeft.JoyThrottle = 0;
        for (int i = 0; i < joysticksImgs.Length; i++)
        {
            joysticksImgs[i].enabled = joystickEnabled;
        }
        for (int i = 0; i < joystickMeshs.Length; i++)
        {
            joystickMeshs[i].enabled = joystickEnabled;
        }
        PlayerPrefs.SetInt("keyboardJoystick", 0);
    }

    public void EnableKeyboard()
    {
        joystickEnabled = false;
        doneButton.SetActive(true);
        PauseScript.useArrows = joystickEnabled;
        setaDireita.SetActive(joystickEnabled);
        setaEsquerda.SetActive(joystickEnabled);
        // Unlike EnableJoystickImage, this method uses the two buttons, the mode panel and the
        // keyboard image without null checks, so all four must be assigned.
        botaoAtivaTeclado.SetActive(joystickEnabled);
        botaoAtivaJoystick.SetActive(joystickEnabled);
        modosDeControle.SetActive(joystickEnabled);
        imagemTeclado.SetActive(true);

        for (int i = 0; i < joysticksImgs.Length; i++)
        {
            joysticksImgs[i].enabled = joystickEnabled;
        }
        for (int i = 0; i < joystickMeshs.Length; i++)
        {
            joystickMeshs[i].enabled = joystickEnabled;
        }
        PlayerPrefs.SetInt("keyboardJoystick", 1);

    }

    /// <summary>
    /// Hides the joystick visuals without changing the saved mode, PauseScript.useArrows or any
    /// other object.
    /// </summary>
    public void hideControls()
    {
        for (int i = 0; i < joysticksImgs.Length; i++)
        {
            joysticksImgs[i].enabled = false;
        }
        for (int i = 0; i < joystickMeshs.Length; i++)
        {
            joystickMeshs[i].enabled = false;
        }
    }
}
