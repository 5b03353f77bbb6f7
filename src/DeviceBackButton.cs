/*
 * Maps the device back key, read as Escape, to menu navigation with a click sound. A press with
 * none of the four overlays open shows the close-game screen; otherwise it closes every overlay
 * that is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeviceBackButton : MonoBehaviour
{
    ClickSound clickSound;
    public GameObject OffersScreen;
    public GameObject FuelScreen;
    public GameObject CloseGameScreen;
    public GameObject ErrorDialogPanel;

    void performAcition()
    {

        // With nothing open, this only opens the close-game screen; the checks below then find the
        // other panels already inactive.
        if ( !CloseGameScreen.activeSelf && !OffersScreen.activeSelf && !FuelScreen.activeSelf && !ErrorDialogPanel.activeSelf)
        {
            CloseGameScreen.SetActive(true);
        }
        else if(CloseGameScreen.activeSelf)
        {
            CloseGameScreen.SetActive(false);
        }
        // These checks are independent, so one press closes offers, fuel and error panels
        // together.
        if (OffersScreen.activeSelf)
        {
            OffersScreen.SetActive(false);
        }
        if (FuelScreen.activeSelf)
        {
            FuelScreen.SetActive(false);
        }
        if (ErrorDialogPanel.activeSelf)
        {
            ErrorDialogPanel.SetActive(false);
        }
    }
    void Start()
    {
        clickSound = FindObjectOfType<ClickSound>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            clickSound.PlayClickSound();
            performAcition();
        }
    }
}
