/*
 * Orbit camera around target, driven by mouse or touch drags that start outside the UI and off
 * both joysticks. Drag offsets change yaw and clamped pitch. Each frame the camera is placed
 * behind and above in local space and turned to look at target. It never sinks below one unit over
 * the plane's altimeter correction, and after about 50 frames without input the angles decay
 * toward zero. Start disables a TGSmoothLookAt on the same object, which must be present.
 */
#pragma warning disable 649
using UnityEngine;
public class TGMouseOrbit : MonoBehaviour {


    float CameraAngleX = 180.0f;
    float CameraAngleY = 0.0f;
    float speedOfRotationX = 1.0f;
    float speedOfRotationY = 0.5f;
    public Transform target;
    int ctdReset;
    bool FirstClick = true;
    Vector3 MouseStart;

    public float distance = 25.0f;
    public float minYAngle = -30.0f;
    public float maxYAngle = 10.0f;
    Vector3 firstPosition;
    Vector3 resetQuaternion;
    bool canCenterView = false;
    TGPlaneControl planeControl;

    float CameraAngleXToBe = 0;
    float CameraAngleYToBe = 0;

    public void Start() {        
        ctdReset = 0;
        planeControl = FindObjectOfType<TGPlaneControl>();
        TGSmoothLookAt smooth = GetComponent<TGSmoothLookAt>();
        smooth.enabled = false;

    }
    int ctd = 0;

    public void Update() {
        if (null != target) {

            // ctdReset is 1 on the frame after the first frame with a target, or after a frame
            // without one. That frame restores the recorded position and zeroes the angles.
            if (ctdReset == 1) {
                transform.position = firstPosition;
                CameraAngleX = 0;
                CameraAngleY = 0;
                transform.localPosition = transform.up * (distance * 0.35f);
                transform.localPosition += transform.forward * distance * -1.0f;                
                transform.LookAt(target);
            }

            bool down = false;
            foreach (Touch t in Input.touches) {
                if (t.phase == TouchPhase.Began) 
                    down = true;
                else if (t.phase == TouchPhase.Moved)
                    down = true;
                else if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
                    down = false;                
            }
            if (!down) {
                down = Input.GetMouseButton(0);
            }         
                        
            if (down && HUDClickManager.clickOutsideUI && !Joystick3DLeft.Down && !Joystick3DRight.Down) {
                if (FirstClick) {
                    MouseStart = Input.mousePosition;
                    FirstClick = false;
                }

                float x = (Input.mousePosition - MouseStart).x;
                float y = (Input.mousePosition - MouseStart).y;
                CameraAngleX = CameraAngleX + x * speedOfRotationX * Time.deltaTime;
                CameraAngleY = CameraAngleY + y * -speedOfRotationY * Time.deltaTime;
                // Pitch stays between minYAngle and maxYAngle, which default to -30 and 10.
                CameraAngleY = CameraAngleY > maxYAngle ? maxYAngle : CameraAngleY < minYAngle ? minYAngle : CameraAngleY;
            } else {
                FirstClick = true;                
            }
                        
            transform.eulerAngles = new Vector3(CameraAngleY, CameraAngleX, 0);
            // With a distance of 25, the local position is 8.75 units along up and 25 units back
            // along forward.
            transform.localPosition = transform.up * (distance * 0.35f);
            transform.localPosition += transform.forward * distance * -1.0f;
            

            if (canCenterView) {
                // Each frame keeps 95% of both angles until both are at most 1.
                CameraAngleX = CameraAngleX * 0.95f;
                CameraAngleY = CameraAngleY * 0.95f;
                if (CameraAngleX <= 1 && CameraAngleY <= 1) {
                    canCenterView = false;
                }                 
            }

            float min = planeControl.altimeterCorrection + 1;
            transform.position = new Vector3(transform.position.x, transform.position.y < min ? min : transform.position.y, transform.position.z);
            transform.LookAt(target);

            ctd++;
            // ctd counts frames since the last drag.
            if (!down && ctd > 50) {
                canCenterView = true;
            }
            if (down)
                ctd = 0;          
            if (ctdReset == 0) {
                firstPosition = transform.position;                                
            }
            ctdReset++;
        }else {
            ctdReset = 1;
        }
    }

    public void centerView() {
        canCenterView = true;
    }
}
