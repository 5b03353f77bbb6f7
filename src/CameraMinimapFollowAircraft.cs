/*
 * Drives a minimap camera that sits on the line from the GameCamera to the aircraft's
 * [PIVOT_CENTER_OF_GRAVITY] object, a fixed distance short of that pivot. Start derives the
 * distance from TGAircraftCreator and centres the camera's viewport over the ButtonPauseForMinimap
 * object. LateUpdate then rebuilds the pose each frame.
 */
using UnityEngine;

public class CameraMinimapFollowAircraft : MonoBehaviour {

    TGAircraftCreator tgAircraftCreator;
    float distance;
    GameCamera gameCamera;
    Transform cgPlane;
    public Camera cameraJoystick;
    RectTransform miniCameraBG;

    // Use this for initialization
    public void Start()
    {
        gameCamera = FindObjectOfType<GameCamera>();
        tgAircraftCreator = FindObjectOfType<TGAircraftCreator>();
        cgPlane = GameObject.Find("[PIVOT_CENTER_OF_GRAVITY]").transform;
		// Larger values get the smaller multiplier: 20 gives 24, while 10 gives 16.
		if (tgAircraftCreator.eixoDistancia > 15f) {
			distance = tgAircraftCreator.eixoDistancia * 1.2f;
		}else{
			distance = tgAircraftCreator.eixoDistancia * 1.6f;
		}
        Camera miniCam = GetComponent<Camera>();
        miniCam.nearClipPlane = 0.01f;
        Invoke("SetNear", 0.01f);
        miniCameraBG = FindObjectOfType<ButtonPauseForMinimap>().gameObject.GetComponent<RectTransform>();
        Vector2 miniCameraBGScreenPos = (Vector2)cameraJoystick.WorldToScreenPoint(miniCameraBG.position);
        Rect miniCamframe = miniCam.pixelRect;
        miniCamframe.x = miniCameraBGScreenPos.x - (miniCamframe.width / 2);
        miniCamframe.y = miniCameraBGScreenPos.y - (miniCamframe.height / 2);
        miniCam.pixelRect = miniCamframe;
        Rect camheight = miniCam.rect;
        // The viewport height is the button height over 1536, minus 0.03. A height of 300 gives
        // about 0.165.
        camheight.height = (miniCameraBG.GetComponent<RectTransform>().sizeDelta.y / 1536f) - 0.03f;
        miniCam.rect = camheight;
    }
    void SetNear()
    {
        GetComponent<Camera>().nearClipPlane = 0.3f;
    }
    // Update is called once per frame
    void LateUpdate()
    {
       
        if (cgPlane != null)
        {
            transform.position = gameCamera.transform.position;
            transform.LookAt(cgPlane);
            // The camera moves forward by the camera-to-pivot distance minus distance, which
            // leaves it distance units from the pivot. With 50 and 24 it steps 26. A game camera
            // nearer than distance makes the step negative, so the camera backs away.
            transform.Translate(0, 0, Vector3.Distance(cgPlane.position, gameCamera.transform.position ) - distance, Space.Self);
        }
    }
}
