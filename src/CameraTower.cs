/*
 * Tower view of the aircraft. While it is enabled, the camera detaches from its parent and jumps
 * once to a fixed spot near the aircraft. Each frame after that it turns toward a point under the
 * aircraft and narrows GameCamera's standard field of view as the aircraft moves away. enable
 * saves the field of view, the parent and a child camera's percent, and resets the placement
 * marker; disable puts the saved values back. init must run before enable, because enable does
 * nothing while planeControl is null.
 */
using UnityEngine;

public class CameraTower : AircraftCamera {

    private TGPlaneControl planeControl;
    private bool isEnableTower;
    private float bkpFieldOfView;
    private Transform oldParent;
    private CameraCopyFromParent cameraCopy;
    private GameCamera gameCamera;
    private float bkpPercent;

    /// <summary>
    /// An all-9999 vector marks the tower as not yet placed. Update checks x and y against it, and
    /// enable resets it.
    /// </summary>
    private Vector3 aircraftFirstPos = new Vector3(9999, 9999, 9999);
    private float aircraftSize;
    private GameObject airplaneDummie;

    private void Awake() {
        init();
    }

    public override void init() {
        if (alreadyInited()) return;
        this.planeControl = FindObjectOfType<TGPlaneControl>();
        // This size from the aircraft creator picks the placement multiplier in Update.
        aircraftSize = planeControl.GetComponent<TGAircraftCreator>().dist;
        transform.position = Vector3.zero;
        // An unparented dummy serves as the look target, so the aim point can differ from the
        // aircraft's own transform.
        airplaneDummie = new GameObject("aircraftDummie");
        airplaneDummie.transform.parent = null;
        airplaneDummie.transform.position = planeControl.transform.position;
        airplaneDummie.transform.eulerAngles = Vector3.zero;


        Destroy(GetComponent<TGSmoothLookAt>());
    }

    void Update() {
        if (isEnableTower) {
            if (planeControl == null)
                return;
            // Placement runs once per enable. Example: a size of 40 gives a multiplier of 2.5, so
            // the camera sits at x -75, z 75, and 20 units above altimeterCorrection.
            if (aircraftFirstPos.x == 9999 && aircraftFirstPos.y == 9999) {
                aircraftFirstPos = planeControl.transform.position;
                float mltV = 1;
                if (aircraftSize > 30) {
                    mltV = 2.5f;
                }else if (aircraftSize > 15) {
                    mltV = 2.0f;
                }else {
                    mltV = 1;
                }

                transform.position = Vector3.zero;
                transform.position += Vector3.right * -30 * mltV;
                transform.position += Vector3.forward * 30 * mltV;
                transform.position += Vector3.up * (planeControl.altimeterCorrection + 20);
            }

            float distAircraft = Vector3.Distance(gameObject.transform.position, planeControl.transform.position);
            float div = 10;
            float tmpDist = distAircraft / div;
            float tmpInitialFOV = 70;
            float minToFOV = 15;
            // Zoom follows distance. At 300 units tmpDist is 30 and the field of view is 40. From
            // 550 units on, the floor of 15 applies, and the cap of 69 keeps the raw value above
            // zero.
            tmpDist = (tmpDist > (tmpInitialFOV - 1)) ? (tmpInitialFOV - 1) : tmpDist;
            gameCamera.standartFieldOfView = tmpInitialFOV - tmpDist;

            gameCamera.standartFieldOfView = gameCamera.standartFieldOfView < minToFOV ? minToFOV : gameCamera.standartFieldOfView;


            float aircraftHeight = planeControl.transform.position.y;

            // The camera aims at 85% of the aircraft's height, not at the aircraft itself.
            aircraftHeight = aircraftHeight * 0.85f;

            airplaneDummie.transform.position = new Vector3(planeControl.transform.position.x,
                    aircraftHeight,
                    planeControl.transform.position.z);
            transform.LookAt(airplaneDummie.transform);
                       
        }

    }

    public override void enable() {
        if (planeControl == null || isEnableTower) {
            return;
        }
        gameCamera = FindObjectOfType<GameCamera>();
        bkpFieldOfView = gameCamera.standartFieldOfView;
        gameCamera.standartFieldOfView = 70;
        isEnableTower = true;
        oldParent = transform.parent;
        transform.parent = null;
        transform.position = new Vector3(-30, 20, 30);
        aircraftFirstPos = new Vector3(9999, 9999, 9999);
        if (cameraCopy == null) {
            Camera[] cams = GetComponentsInChildren<Camera>();
            for (int i = 0; i < cams.Length; i++) {
                if (cams[i].name.IndexOf("Main Camera (3)") >= 0) {
                    cameraCopy = cams[i].GetComponent<CameraCopyFromParent>();
                }
            }
        }

        if (cameraCopy != null) {
            bkpPercent = cameraCopy.percent;
            // percent is held at 1 while the tower is active; the earlier value is kept for
            // disable.
            cameraCopy.percent = 1;
        }
    }
    public override void disable() {
        isEnableTower = false;
        // A zero backup means enable never saved that value, so nothing is restored.
        if (bkpFieldOfView != 0 && gameCamera != null)
            gameCamera.standartFieldOfView = bkpFieldOfView;
        if (oldParent != null)
            transform.parent = oldParent;
        if (bkpPercent != 0 && cameraCopy != null) {
            cameraCopy.percent = bkpPercent;
        }
    }
}
