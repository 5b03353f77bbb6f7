/*
 * Drag-to-look for a child camera. A mouse or touch drag that starts outside the UI and off both
 * joysticks turns the local rotation within fixed pitch and yaw limits. After 1.5 seconds without
 * input the view eases back to identity. The resulting local Euler angles are published in the
 * static eulerLocalRotation, and other code can call centerView to start the return.
 */
#pragma warning disable 649
using UnityEngine;

public class MouseLook : MonoBehaviour {
    public Vector3 startOrientation;
    public static Vector3 eulerLocalRotation = Vector3.zero;

    public string ZoomInputAxis = string.Empty;

    public float ZoomSpeed = 100.0f;

    public float MinFOV = 1.0f;

    public float MaxFOV = 179.0f;

    float CameraAngleX = 180.0f;
    float CameraAngleY = 0.0f;

    float speedOfRotationX = 0.16f;
    float speedOfRotationY = 0.1f;

    public Vector3 resetView;

    int ctdReset = 0;

    int ctdLook = 0;

    bool canCenterView = false;
    int ctdCenterView = 0;

    void Start() {
        startOrientation = gameObject.transform.localEulerAngles;
    }

    bool FirstClick = true;
    Vector3 MouseStart;
    float timerCenter = 0;
    bool centered = false;
    
    public void Update() {
        ctdLook++;
        // On the first frame only, the local rotation is set to resetView.
        if (ctdReset == 0) {
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localEulerAngles = resetView;
            ctdReset++;
        }       
        

        bool down = false;
        // Later touches override earlier ones, and a stationary touch changes nothing. With no
        // touch pressed, the left mouse button decides.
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


        if (down && HUDClickManager.clickOutsideUI && !Joystick3DLeft.Down && !Joystick3DRight.Down)
        {
            centered = false;
            if (FirstClick) {
                MouseStart = Input.mousePosition;
                FirstClick = false;
            }

            // The angles are per-frame rates taken from the pointer offset. MouseStart moves every
            // other frame, so the offset covers one or two frames.
            float x = (Input.mousePosition - MouseStart).x;
            float y = (Input.mousePosition - MouseStart).y;
            CameraAngleX = CameraAngleX + x * speedOfRotationX * Time.deltaTime;
            CameraAngleY = CameraAngleY + y * -speedOfRotationY * Time.deltaTime;
            if (ctdLook % 2 == 0)
                MouseStart = Input.mousePosition;
        }
        else {
            FirstClick = true;
            // Zeroing the rates on release stops the rotation instead of keeping the last drag
            // speed.
            CameraAngleX = 0;
            CameraAngleY = 0;
        }
        Vector3 lookAngles = new Vector3(gameObject.transform.localEulerAngles.x + CameraAngleY, gameObject.transform.localEulerAngles.y + CameraAngleX, gameObject.transform.localEulerAngles.z);
        // Pitch is kept within 0 to 50 and 290 to 360 degrees, so 120 becomes 50 and 200 becomes
        // 290. Yaw is likewise kept within 0 to 115 and 230 to 360.
        lookAngles.x = (lookAngles.x < 180.0f) && (lookAngles.x > 50.0f) ? 50.0f : (lookAngles.x > 180.0f) && (lookAngles.x < 290.0f) ? 290.0f : lookAngles.x;
        lookAngles.y = (lookAngles.y < 180.0f) && (lookAngles.y > 115.0f) ? 115.0f : (lookAngles.y > 180.0f) && (lookAngles.y < 230.0f) ? 230.0f : lookAngles.y;
        if (canCenterView) {
            gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, Quaternion.identity, Time.deltaTime * 5.0f);

            float dx = Mathf.Abs(gameObject.transform.localRotation.x);
            float dy = Mathf.Abs(gameObject.transform.localRotation.y);
            float dz = Mathf.Abs(gameObject.transform.localRotation.z);
            float tol = 0.005f;
            // Recentering ends when the quaternion's x, y and z are all under 0.005, or after
            // about 30 frames, and then snaps to identity.
            if ((dx < tol && dy < tol && dz < tol) || ctdCenterView > 30) {
                gameObject.transform.localRotation = Quaternion.identity;
                canCenterView = false;
                ctdCenterView = 0;
            }
            ctdCenterView++;
        } else {
            gameObject.transform.localEulerAngles = lookAngles;
        }
        eulerLocalRotation = gameObject.transform.localEulerAngles;



        // The idle timer runs only while not dragging and not yet centered; centerView resets it
        // to zero.
        if (!centered && !down) {
            timerCenter += Time.deltaTime;
            if (timerCenter > 1.5f) {
                centerView();
            }
        }
    }

    public void centerView() {
        canCenterView = true;
        centered = true;
        timerCenter = 0;
    }
}
