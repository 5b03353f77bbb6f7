/*
 * Handles the back key, read as Escape, during play with a click sound. Only the first matching
 * case runs, in this order: it finishes the controls setup, closes the mission description, hides
 * the leave-game prompt, opens the pause menu, or resumes if the pause menu is already open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeviceBackButtonInGame : MonoBehaviour {

    HUDInfoMinimap hudInfo;
    public PauseScript pauseSC;
    public GameObject panelDescription;
    public GameObject leaveGamePanel;
    MissionController missionController;
    ClickSound clickSound;
    public GameObject controlsObject;
    public ControlPanelFirstConfig firstConfig;
    public GameObject keyboardTutorial;

    void Start()
    {
        clickSound = FindObjectOfType<ClickSound>();
        hudInfo = FindObjectOfType<HUDInfoMinimap>();
    }
    void performAction()
    {
        if (controlsObject.activeSelf)
        {
            // Finishing setup restores joysticks and time before the keyboard tutorial is hidden.
            firstConfig.done();
            keyboardTutorial.SetActive(false);
        }
        else if (panelDescription.activeSelf)
        {
            // The MissionController is found on first need and cached. If none exists, the press
            // does nothing.
            if (missionController == null)
            {
                missionController = FindObjectOfType<MissionController>();
            }
            if (missionController != null)
            {
                missionController.BtnClose();
            }
        }
        else if (leaveGamePanel.activeSelf)
        {
            leaveGamePanel.SetActive(false);
        }else if (!hudInfo.PauseMenu.activeSelf)
        {
            hudInfo.AbrirPause();
        }else
        {
            pauseSC.ResumeGame();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            clickSound.PlayClickSound();
            performAction();
        }
    }


}
