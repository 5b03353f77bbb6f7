/*
 * Turns the Rigidbody's motion into flight forces on every physics step. Start caches the sibling
 * components and the named reference points under "_refs", reshapes the inertia tensor, moves the
 * centre of mass to Cog and places the smoke and wing trails on the builder's lights. A delayed
 * call then adds two extra collider objects. FixedUpdate samples point velocities at A1, A2 and
 * the two aileron points, derives Speed and IAS, and applies damping, drag, control, brake and
 * steering forces in that order, while a landing timer reports completion to MissionController
 * once. LateUpdate turns height and a correction set through updateAltimeterCorrection into the
 * displayed altitude.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGPlaneControl : MonoBehaviour {

    public Vector3 inertiaTensors;
    //INTERTIA TENSORES UTILIZADOS PARA ALTERAR O MOMENTO DE FORÇA UTILIZADO NO RIGIDBODY SETANDO O CENTRO DE MASSA
    //JÁ COM MOMENTO MODIFICADO E POSSUI OS TENANTES FORCES TRANSFORMADOS   

    [HideInInspector]
    public float dragOnMachSpeed = 1f;
    /// <summary>
    /// Scratch vector reused by every force block in FixedUpdate; each block sets all three
    /// components before use, so no value leaks from one force to the next.
    /// </summary>
    private Vector3 desloc = Vector3.zero;

    /// <summary>
    /// Overwritten every physics step with A2's local forward velocity; the Inspector value only
    /// matters in Start, where it becomes the initial world-z velocity.
    /// </summary>
    public float Speed;
    [HideInInspector]
    public int StallSpeedWarning;
    public int IAS;
    public int altimeterAltitude;
    [HideInInspector]
    public int altimeterCorrection;
    public float VerticalSpeed;

    [HideInInspector]
    public Transform LAileron;
    [HideInInspector]
    public Transform RAileron;
    public float aileronForce;

    /// <summary>
    /// Divisor for elevator authority; it must be nonzero, because Speed / elevatorThreshold would
    /// otherwise be infinite or NaN.
    /// </summary>
    public int elevatorThreshold;

    [HideInInspector]
    public Transform elevatorActionPoint;
    public float elevatorForce;

    [HideInInspector]
    public Transform rudderActionPoint;
    public float rudderForce;

    [HideInInspector]
    public Transform vertStabActionPoint;
    public float vertStabForce;

    public float horizStabDamp;
    public float aileronDamp;

    public float forwardStab;//frente e atrás da nave com aumento de velocidade, sensibilidade controle vertical (walrus)
    public float parasitDrag;
    [HideInInspector]
    public float dragCoeff;

    [HideInInspector]
    public Transform A1;
    [HideInInspector]
    public Transform A2;

    [HideInInspector]
    public Vector3 FusAero; //VETOR VELOCIDADE LOCAL (m/s) APLICADO EM COG E UTILIZADO PARA DRAG
    [HideInInspector]
    public Vector3 FusAero2; //A1
    [HideInInspector]
    public float FusAeroX;
    [HideInInspector]
    public float FusAeroY;
    [HideInInspector]
    public float FusAeroY2;
    [HideInInspector]
    public float FusAeroZ;

    [HideInInspector]
    public Vector3 wingAero; //VETOR VELOCIDADE LOCAL (m/s) APLICADO EM RASAILERON E LASAILERON
    [HideInInspector]
    public float winAeroY;
    [HideInInspector]
    public Vector3 wingAero2;
    [HideInInspector]
    public float winAeroY2;

    public AnimationCurve CurveDrag;
    [HideInInspector]
    public float AngleOfAttack;

    [HideInInspector]
    public Transform Cog;

    [HideInInspector]
    public bool GearDwn;
    [HideInInspector]
    public bool isRGear;//neg normal

    public Transform steerWheel;
    public bool isTailWheel;
    public float maxSteerAngle;

    public float aeroBrake; //FREIO - AIRBRAKE   

    [HideInInspector]
    public bool aerobrakeon;

    [HideInInspector]
    public float trimInput;

    [HideInInspector]
    public AirplaneController airplaneController;

    [HideInInspector]
    public TGWheelsManager wheelsManager;
    bool haveSpoiler;

    bool massChanged;

    GameObject SmokeTrail;
    GameObject[] WingTrails = new GameObject[2];

    /// <summary>
    /// Gates the ground brakes and the landing timer; this class reads it but never assigns it, so
    /// it stays true unless another component sets it.
    /// </summary>
    public bool grounded = true;

    TGAircraftCreator tgAircraftCreator;

    AircraftInfo aircraftInfo;

    private MissionController missionController;
    public bool wheelon;
    /// <summary>
    /// timerToLand grows while grounded once the manoeuvres are done; timerToFly grows while
    /// airborne and is cleared only after three seconds on the ground, so short bounces do not
    /// restart it.
    /// </summary>
    float timerToLand, timerToFly;
    const float timeToEndMission = 4f;
    /// <summary>
    /// isCompleted makes the mission report fire once per landing; isGrounded turns true only after
    /// five seconds of accumulated flight, so a touchdown right after takeoff cannot finish the
    /// mission.
    /// </summary>
    bool isCompleted, isGrounded;
    public bool isLanded;
    private Rigidbody myBody;

    GameObject cubePrefab;

    void Start() {
        missionController = FindObjectOfType<MissionController>();
        airplaneController = GetComponent<AirplaneController>();
        wheelsManager = GetComponent<TGWheelsManager>();
        haveSpoiler = GetComponent<AircraftInfo>().haveSpoiler;
        aircraftInfo = GetComponent<AircraftInfo>();
        GearDwn = true;
        wheelon = false;

        myBody = GetComponent<Rigidbody>();
        // All three new entries scale the original x entry; with an original x of 10 and
        // inertiaTensors (1, 2, 0.5) the tensor becomes (10, 20, 5).
        myBody.inertiaTensor = new Vector3(myBody.inertiaTensor.x * inertiaTensors.x, myBody.inertiaTensor.x * inertiaTensors.y, myBody.inertiaTensor.x * inertiaTensors.z);
        // Sets world z velocity, not local forward, so the plane starts moving along world z
        // whatever its heading.
        myBody.velocity = new Vector3(myBody.velocity.x, myBody.velocity.y, Speed);

        // Every "_refs" child must exist: Find returns null otherwise and the .transform access
        // throws.
        A1 = this.transform.Find("_refs/A1").transform;
        A2 = this.transform.Find("_refs/A2").transform;

        LAileron = this.transform.Find("_refs/L_aileronPoint").transform;
        RAileron = this.transform.Find("_refs/R_aileronPoint").transform;

        elevatorActionPoint = this.transform.Find("_refs/elevatorPoint").transform;

        vertStabActionPoint = this.transform.Find("_refs/vertStabPoint").transform;

        Cog = this.transform.Find("Cog").transform;
        //apply cog position
        myBody.centerOfMass = Cog.localPosition;

        if(isTailWheel) {
            // Tail-wheel aircraft are pitched -15 degrees about local x and moved 0.75 units down
            // along their own up axis.
            transform.Rotate(-15, 0, 0);
            transform.Translate(0, -0.75f, 0);
        }

        PositionAirplaneTrails();
    }

    void PositionAirplaneTrails() 
    {
        // The builder in the scene supplies the lights used here and the eixoDistancia used later
        // by AddCollisionScript.
        tgAircraftCreator = FindObjectOfType<TGAircraftCreator>();

        SmokeTrail = this.transform.Find("EngineSmokeParticle").gameObject;
        SmokeTrail.layer = LayerMask.NameToLayer("Effects");

        WingTrails[0] = this.transform.Find("WingTrail1").gameObject;
        WingTrails[1] = this.transform.Find("WingTrail2").gameObject;

        WingTrails[0].layer = LayerMask.NameToLayer("Effects");
        WingTrails[1].layer = LayerMask.NameToLayer("Effects");

        // Runs after 0.2 seconds, by which time Start has cached tgAircraftCreator and
        // aircraftInfo, both of which it needs.
        Invoke("AddCollisionScript", 0.2f);
        // Lights are matched by a substring of their name; when several lights share a colour, the
        // last one in the array sets the position.
        for (int i = 0; i < tgAircraftCreator.lstLightsVetor.Length; i++) 
        {
            if(tgAircraftCreator.lstLightsVetor[i].name.IndexOf(BuilderVARIABLES.LIGHT_WHITE) >= 0) {
                SmokeTrail.transform.position =  tgAircraftCreator.lstLightsVetor[i].transform.position;
            } else if(tgAircraftCreator.lstLightsVetor[i].name.IndexOf(BuilderVARIABLES.LIGHT_GREEN) >= 0) {
                WingTrails[0].transform.position =  tgAircraftCreator.lstLightsVetor[i].transform.position;
            } else if(tgAircraftCreator.lstLightsVetor[i].name.IndexOf(BuilderVARIABLES.LIGHT_RED) >= 0) {
                WingTrails[1].transform.position =  tgAircraftCreator.lstLightsVetor[i].transform.position;
            }
        }

        // Fighters override the white-light position and emit smoke from the Cog point.
        if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Fighter) {
            GameObject cog = transform.Find("Cog").gameObject;
            
            SmokeTrail.transform.position = new Vector3(cog.transform.position.x, cog.transform.position.y, cog.transform.position.z);
            
        }
    }

    /// <summary>
    /// Places two empty objects carrying UpdateCollision ahead of the aircraft origin along its
    /// forward axis and parents them to it. With eixoDistancia 11 the first sits 10 units ahead for
    /// a jet or 13.2 otherwise, raised 2, and the second sits 5.5 ahead, raised 3.
    /// </summary>
    void AddCollisionScript() 
    {
        cubePrefab = Resources.Load<GameObject>("AircraftCreator/CommonItens/Emptyobject");

        GameObject collider1 = Instantiate(cubePrefab, transform.position, transform.rotation);
        if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Jato) {
            collider1.transform.Translate(Vector3.forward * tgAircraftCreator.eixoDistancia / 1.1f);
        } else {
            collider1.transform.Translate(Vector3.forward * tgAircraftCreator.eixoDistancia * 1.2f);
        }
        collider1.transform.Translate(0, 2, 0);
        collider1.AddComponent<UpdateCollision>();
        collider1.transform.parent = transform;

        GameObject collider2 = Instantiate(cubePrefab, transform.position, transform.rotation);
        collider2.transform.Translate(Vector3.forward * tgAircraftCreator.eixoDistancia / 2f);
        collider2.transform.Translate(0, 3, 0);
        collider2.AddComponent<UpdateCollision>();
        collider2.transform.parent = transform;

        // WW2 builds reshape an existing Collider/Cube child: its local z is reset to zero and its
        // scale set to (1, 1, 8).
        if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.WW2) {
            GameObject colliderWW2 = transform.Find("Collider").transform.Find("Cube").gameObject;
            colliderWW2.transform.localPosition = new Vector3(colliderWW2.transform.localPosition.x, colliderWW2.transform.localPosition.y, -0f);
            colliderWW2.transform.localScale = new Vector3(1f, 1f, 8f);
        }
        
    }

    /// <summary>
    /// Speed and dragCoeff are refreshed first because every later force scales with this step's
    /// Speed. Forces are built in local axes and converted with TransformDirection before being
    /// applied at world points.
    /// </summary>
    void FixedUpdate() {

        FusAero = myBody.GetPointVelocity(A2.position);  //VETOR VELOCIDADE APLICADO NA PARTE INFERIOR TRASEIRA DO AVIÃO - (NO CASO DO WALLRUS, TAMBÉM A2 ESTÁ AONDE A FUNÇÃO "GROUNDED" ESTÁ)

        wingAero = myBody.GetPointVelocity(LAileron.position);  //VETOR VELOCIDADE APLICADO EM LAILERON
        wingAero2 = myBody.GetPointVelocity(RAileron.position); ; //VETOR VELOCIDADE APLICADO EM RAILERON

        float winAeroY = transform.InverseTransformDirection(wingAero).y; //JOGANDO VALOR DO VETOR DE LAILERON PARA VARIÁVEL MUDANDO COORDENADAS DE GLOBAL PARA LOCAL
        float winAeroY2 = transform.InverseTransformDirection(wingAero2).y; //JOGANDO VALOR DO VETOR DE RAILERON PARA VARIÁVEL MUDANDO COORDENADAS DE GLOBAL PARA LOCAL

        FusAero2 = myBody.GetPointVelocity(A1.position); //VETOR VELOCIDADE APLICADO NA PARTE SUPERIOR TRASEIRA DO AVIÃO

        FusAeroX = transform.InverseTransformDirection(FusAero).x; //JOGANDO VALOR DO VETOR DE A2 PARA VARIÁVEL MUDANDO COORDENADAS DE GLOBAL PARA LOCAL
        FusAeroY = transform.InverseTransformDirection(FusAero).y; //JOGANDO VALOR DO VETOR DE A2 PARA VARIÁVEL MUDANDO COORDENADAS DE GLOBAL PARA LOCAL
        FusAeroY2 = transform.InverseTransformDirection(FusAero2).y; //JOGANDO VALOR DO VETOR DE A1 PARA VARIÁVEL MUDANDO COORDENADAS DE GLOBAL PARA LOCAL
        FusAeroZ = transform.InverseTransformDirection(FusAero).z; //JOGANDO VALOR DO VETOR DE A2 PARA VARIAVEL SENDO UTILIZADO COMO VELOCIDADE NA FRENTE DA NAVE

        // Speed is signed: rolling backward makes it negative, which reverses every force below
        // that is scaled by Speed.
        Speed = FusAeroZ; //VELOCIDADE FRENTE DA NAVE ADICIONADO EM "SPEED"
        AngleOfAttack = Mathf.Atan2(-FusAeroY, FusAeroZ) * Mathf.Rad2Deg;
        // The cast truncates, so 50 m/s gives 97.
        IAS = (int)(Speed * 1.94f); //IAS = VELOCIDADE FRENTE DA NAVE MULTIPLICADO POR 1.94 PARA COVERSÃO DE VELOCIDADE INDICADA - KNOTS

        // The curve is sampled at the integer IAS, so dragCoeff changes in one-knot steps.
        dragCoeff = CurveDrag.Evaluate(IAS) * dragOnMachSpeed;  //COEFICIENTE DE ARRASTO
        VerticalSpeed = myBody.velocity.y;

        //DRAG (AERODINÂMICA) ((WALRUS)) - APLICA "DRAG" COM VELOCIDADE

     
        desloc.x = 0;
        // Pitch damping: the force at A1 opposes A1's local vertical velocity and grows with
        // Speed, reaching full forwardStab at 50 m/s and half of it at 25.
        desloc.y = - FusAeroY2 * forwardStab * (Speed / 50); //NORMALIZANDO COM BASE NA VELOCIDADE DO AVIÃO
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), A1.position);

        desloc.x = 0;
        // Roll damping: each wing point is pushed against its own vertical velocity, reaching full
        // aileronDamp at 30 m/s.
        desloc.y = - winAeroY * aileronDamp * (Speed / 30); //NORMALIZANDO COM BASE NA VELOCIDADE DO AVIÃO
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), LAileron.position);

        desloc.x = 0;
        desloc.y = - winAeroY2 * aileronDamp * (Speed / 30); //NORMALIZANDO COM BASE NA VELOCIDADE DO AVIÃO
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), RAileron.position);

        //DRAG 
        desloc.x = 0;
        desloc.y = 0;
        // Drag always points along local -z; its size comes only from the curve, not from the
        // direction of the velocity.
        desloc.z = -parasitDrag * dragCoeff;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), Cog.position);

        //YAW STABILIZE (ESTABILIZADOR VERTICAL)
        desloc.x = -FusAeroX * vertStabForce;
        desloc.y = 0;
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), vertStabActionPoint.position);

        //AILERON FORCE APLICADO EM LAILERON E RAILERON
        float aileronLift = aileronForce * airplaneController.axisAileron * (Speed / 80);

        desloc.x = 0;
        desloc.y = aileronLift; 
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), LAileron.position);

        desloc.x = 0;
        desloc.y = -aileronLift;
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), RAileron.position);

        //ELEVATOR FORCE //VERTICAL CONTROL
        desloc.x = 0;
        // Speed 60 with elevatorThreshold 30 doubles elevatorForce times the stick axis.
        desloc.y = -elevatorForce * airplaneController.axisElevator * (Speed / elevatorThreshold);
        desloc.z = 0;
        myBody.AddForceAtPosition(transform.TransformDirection(desloc), elevatorActionPoint.position);

        //RUDDER FORCE  //HORIZONTAL CONTROL
        if (!(wheelsManager.grounded)) {
            desloc.x = -rudderForce * airplaneController.axisRudder * (Speed / 20);
            desloc.y = 0;
            desloc.z = 0;
            myBody.AddForceAtPosition(transform.TransformDirection(desloc), vertStabActionPoint.position);
        } else if (isTailWheel) {
            desloc.x = -rudderForce * airplaneController.axisRudder * (Speed / 40);
            desloc.y = 0;
            desloc.z = 0;
            myBody.AddForceAtPosition(transform.TransformDirection(desloc), vertStabActionPoint.position);
        }

        //(GROUNDED TAMBÉM UTILIZA O PONTO A2 E APLICA FREIO NO AVIÃO CONFORME O "aeroBrake")
        if (grounded) {
            desloc.x = 0;
            desloc.y = 0;
            // Rolling brake proportional to Speed, applied at A2 on every grounded step.
            desloc.z = -aeroBrake * (Speed / 50);
            myBody.AddForceAtPosition(transform.TransformDirection(desloc), A2.position);
            //SEMANALIZADOR DE REMOÇÃO DA FUNÇÃO CASO O JOGADOR TENHA POUSADO CORRETAMENTE
            if (missionController.manouversCompleteds) {
                timerToLand += Time.deltaTime;
                // After three seconds on the ground the flight timer clears, so the next takeoff
                // must build up five more seconds of flight before a landing can count.
                if (timerToLand >= 3) {
                    timerToFly = 0;
                }
                // Completion needs more than four seconds on the ground, Speed at most 15 m/s, an
                // earlier flight that set isGrounded, and no earlier report.
                if (timerToLand > timeToEndMission && !isCompleted && Speed <= 15 && isGrounded) {
                    isCompleted = true;
                    isLanded = true;
                    missionController.CheckMissionIsCompleted((int)DefinitionMission.MissionType.LandAircraft);
                }
            }        
        } else {
            timerToFly += Time.deltaTime;
            // Five seconds of accumulated flight re-arm the landing: timerToLand and isCompleted
            // clear, so a later landing can be reported again.
            if (timerToFly >= 5f) {
                isGrounded = true;
                timerToLand = 0;
                isCompleted = false;
            } else if(timerToFly < 5f) {
                isGrounded = false;
            }
        }

        //(AEROBRAKEON TAMBÉM UTILIZA O PONTO A2 E APLICA FREIO NO AVIÃO CONFORME O "aeroBrake")

        if (aerobrakeon) {
            // With spoilers the air brake works both in flight and on the ground; without them it
            // works only on the ground.
            if (haveSpoiler) { 		//SPOILER Z MOTION FREIO ADICIONAL
                desloc.x = 0;
                desloc.y = 0;
                desloc.z = -aeroBrake * (Speed / 50);
                myBody.AddForceAtPosition(transform.TransformDirection(desloc), A2.position);
            } else if (grounded) {
                desloc.x = 0;
                desloc.y = 0;
                desloc.z = -aeroBrake * (Speed / 50);
                myBody.AddForceAtPosition(transform.TransformDirection(desloc), A2.position);
            }
        }


        //(PROPULSION MASSCHANGE E FORCECHANGE TAMBÉM UTILIZAM APLICAÇÃO DE PONTO "A2")
        bool smallForce = airplaneController.throttle <= 0.25f;
        if (smallForce && !grounded) {
            // We are descending the plane in this case, lowering it's speed.
            float forceMultiplication = (0.25f - airplaneController.throttle) * 10;
            forceMultiplication = (forceMultiplication <= 1) ? 1 : forceMultiplication;
            desloc.x = 0;
            desloc.y = 0;
            desloc.z = -aeroBrake * (Speed / 50) * forceMultiplication;
            myBody.AddForceAtPosition(transform.TransformDirection(desloc), A2.position);
            massChanged = true;
        } else if (massChanged) {
            massChanged = false;
        }

        if (grounded) {
            desloc.x = 0;
            desloc.y = 0;
            // Adds to the ground brake above and is five times stronger at throttle 0.25 or less.
            // With aeroBrake 100, Speed 25 and idle throttle the two blocks give 50 + 250 = 300
            // before any air brake.
            desloc.z = -aeroBrake * (smallForce ? 5 : 1) * (Speed / 50);
            myBody.AddForceAtPosition(transform.TransformDirection(desloc), A2.position);
        }


        //(STEERWHEEL APLICA EM ROTAÇÃO DA RODA DA FRENTE - TIGRE VOADOR)

        if (!isTailWheel) {
            // Only the wheel's local y angle is set; x and z are kept. Axis 0.5 with maxSteerAngle
            // 30 gives 15 degrees, and a tail wheel gets -15.
            desloc.x = steerWheel.localEulerAngles.x;
            desloc.y = maxSteerAngle * airplaneController.axisRudder;
            desloc.z = steerWheel.localEulerAngles.z;
            steerWheel.localEulerAngles = desloc;
        } else {
            desloc.x = steerWheel.localEulerAngles.x;
            desloc.y = -maxSteerAngle * airplaneController.axisRudder;
            desloc.z = steerWheel.localEulerAngles.z;
            steerWheel.localEulerAngles = desloc;
        }

    }
    
    public void updateAltimeterCorrection(float value) {
        // Truncates toward zero, so 2.9 becomes 2.
        altimeterCorrection = (int)value;
    }

    void LateUpdate() {
        // The cast truncates before subtracting: a height of 123.7 with a correction of 3 gives
        // 120.
        altimeterAltitude = (int)transform.position.y - altimeterCorrection;
    }
}
