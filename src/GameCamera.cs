/*
 * Adds speed-driven zoom and shake to the attached camera. Once per second, updateSpeed stores the
 * change in indicated airspeed. LateUpdate eases a field offset toward that change and adds it to
 * standartFieldOfView, except in passenger view. While the offset is positive, the camera is
 * nudged through a three-by-three grid of directions, one step per frame, and far more weakly in
 * cockpit view. It also runs in edit mode, and other scripts set the two static view flags and
 * standartFieldOfView.
 */
using UnityEngine;

[ExecuteInEditMode]


public class GameCamera : MonoBehaviour {

    public Camera gameCamera;
    private TGPlaneControl planeControl;
    private float oldSpeed = 0;
    private float field = 0;
    private Vector3[] shake;
    private float fieldToBe = 0;
    private int ctd = 0;
    public float standartFieldOfView = 40;
    public static bool isCameraPassanger = false;
    public static bool isCameraCockpit = false;

    void Start() {
        planeControl = FindObjectOfType<TGPlaneControl>();
        standartFieldOfView = gameCamera.fieldOfView;
        shake = new Vector3[9];
        shake[0] = new Vector3(-1, -1, 0);
        shake[1] = new Vector3(0, -1, 0);
        shake[2] = new Vector3(1, -1, 0);
        shake[3] = new Vector3(-1, 0, 0);
        shake[4] = new Vector3(0, 0, 0);
        shake[5] = new Vector3(1, 0, 0);
        shake[6] = new Vector3(-1, 1, 0);
        shake[7] = new Vector3(0, 1, 0);
        shake[8] = new Vector3(1, 1, 0);

        gameCamera.farClipPlane = 50000;
        InvokeRepeating("updateSpeed", 1, 1);
    }

    void OnEnable() {
        gameCamera = GetComponent<Camera>();
    }


    //update speed
    void updateSpeed() {
        float currentSpeed = planeControl.IAS;
        fieldToBe = currentSpeed - oldSpeed;
        oldSpeed = currentSpeed;
    }

    void LateUpdate() {

        float speedTime = 0.01f;

        // The offset moves 0.01 per frame toward the target and snaps to it once within 0.02. From
        // 0 toward 0.05 it reads 0.01, 0.02, 0.03, then 0.05.
        field = fieldToBe > field ? field + speedTime : field - speedTime;
        field = Mathf.Abs(field - fieldToBe) < speedTime * 2 ? fieldToBe : field;


        if (isCameraPassanger)
            gameCamera.fieldOfView = standartFieldOfView;
        else
            gameCamera.fieldOfView = standartFieldOfView + (field);
        if (field > 0) {
            float div;
            // Cockpit view divides by a hundred times more, so the shake there is much smaller.
            div = isCameraCockpit ? 500000f : 5000f;
            ctd++;
            int idx = ctd % 9;
            gameCamera.transform.Translate(shake[idx] * (field / div));
        }

    }
}
