/*
 * Detects aerobatic manoeuvres by sampling the orientation and control inputs of the aircraft
 * carrying TGPlaneControl ten times a second. Start sizes each manoeuvre's step table and polls
 * for that aircraft. Once it is found, checkManouvers calls checkLoop on every tick. checkLoop
 * maps the up vector to a quadrant index (ctdLoop) and turns elevator and aileron input into pitch
 * and roll states. Each manoeuvre advances its own step when the current row's input rules hold in
 * the row's target quadrant, and returns to step zero after too many misses. A finished manoeuvre
 * spawns a floating text label and reports its id to the MissionController.
 */
using UnityEngine;

public class TGManouver : MonoBehaviour
{

    /// <summary>
    /// Prefab spawned by manouverComplete; it needs a TextMesh and a ManouverTextManager on its
    /// root and on its first child.
    /// </summary>
    public GameObject manouverText;

    /// <summary>
    /// Looked up again on every completion rather than kept from earlier.
    /// </summary>
    private MissionController mc;

    /// <summary>
    /// Both stay null until findAircraft finds a TGPlaneControl; checkLoop reads the transform from
    /// planeControl and the input axes from airplaneController.
    /// </summary>
    private TGPlaneControl planeControl;
    private AirplaneController airplaneController;

    /// <summary>
    /// One detectable manoeuvre. Each manouverSteps row is [pitch rule, pitch value, roll rule,
    /// roll value, target quadrant]. step is the row being waited for, lenght is the row count that
    /// Start fills in, and ctdDamp counts misses against the damp tolerance.
    /// </summary>
    private struct Manouver
    {
        public string name;
        public int[,] manouverSteps;
        public int lenght;
        public int step;
        public int damp;
        public int ctdDamp;
        public bool resetOthers;
        public int idManouver;
    }

    /// <summary>
    /// Every entry is checked on each tick, so several can be in progress at once. A completion
    /// with resetOthers zeroes the steps of all entries, and entries later in the array are then
    /// checked from step 0 in that same pass.
    /// </summary>
    private Manouver[] lstManouvers = new Manouver[] {

        //LOOP
        new Manouver
        {
            // Loop rows require pitch up with roll neutral while ctdLoop passes through quadrants
            // 0, 1, 2, 3, 4, 5 and back to 0; the other entries vary the pitch value, switch roll
            // to must-not-be-neutral, or relax rules to any for some rows.
            name = "Loop",
            damp = 5,
            ctdDamp = 0,
            resetOthers = true,
            idManouver = (int)DefinitionMission.MissionType.Loop,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_0_60 }
            }
        },

        //OUTSIDE LOOP
        new Manouver
        {
            name = "Outside Loop",
            damp = 0,
            ctdDamp = 0,
            resetOthers = true,
            idManouver = (int)DefinitionMission.MissionType.InvertedLoop,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_DOWN, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_180_240 }
            }
        },

        //BARREL ROLL
        new Manouver
        {
            name = "Barrel Roll",
            damp = 5,
            ctdDamp = 0,
            idManouver = (int)DefinitionMission.MissionType.BarrelRoll,
            resetOthers = true,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 }
            }
        },

        //ROLL
        new Manouver
        {
            name = "Roll",
            damp = 0,
            ctdDamp = 0,
            resetOthers = true,
            idManouver = (int)DefinitionMission.MissionType.Roll,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 }
            }
        },

        //IMMELMAN
        new Manouver
        {
            name = "Immelman",
            damp = 3,
            ctdDamp = 0,
            resetOthers = true,
            idManouver = (int)DefinitionMission.MissionType.Immelmann,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_ZERO, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 }
            }
        },

        //HALF CUBAN EIGHT
        new Manouver
        {
            name = "Half Cuban",
            damp = 5,
            ctdDamp = 0,
            resetOthers = false,
            idManouver = (int)DefinitionMission.MissionType.HalfCuban,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 }
            }
        },

        //CUBAN EIGHT
        new Manouver
        {
            name = "Cuban Eight",
            damp = 5,
            ctdDamp = 0,
            resetOthers = true,
            idManouver = (int)DefinitionMission.MissionType.CubanEight,
            manouverSteps = new int[,] {
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_300_360 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_0_60 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_60_90 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_120_180 },
                { MOVEMENT_MANDATORY, MOVEMENT_PITCH_UP, MOVEMENT_MANDATORY, MOVEMENT_ROLL_ZERO, LOOP_180_240 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_240_300 },
                { MOVEMENT_ANY, MOVEMENT_PITCH_UP, MOVEMENT_CANT_BE, MOVEMENT_ROLL_ZERO, LOOP_300_360 }
            }
        }
    };


    /// <summary>
    /// Roll states written to STATE_ROLL; they are compared only against roll columns, so sharing
    /// values with the rule constants does not clash.
    /// </summary>
    private static int MOVEMENT_ROLL_ZERO = 0;
    private static int MOVEMENT_ROLL_RIGHT = 1;
    private static int MOVEMENT_ROLL_LEFT = -1;
    /// <summary>
    /// Pitch states use values 100 and above, distinct from the roll states.
    /// </summary>
    private static int MOVEMENT_PITCH_ZERO = 100;
    private static int MOVEMENT_PITCH_UP = 101;
    private static int MOVEMENT_PITCH_DOWN = -101;
    /// <summary>
    /// Hold the current quantised roll and pitch input and are overwritten on every checkLoop call
    /// before the step checks read them.
    /// </summary>
    private static int STATE_ROLL = 0;
    private static int STATE_PITCH = 0;
    /// <summary>
    /// Quadrant ids, compared with ctdLoop and matching the first six rows of looping.
    /// </summary>
    private static int LOOP_0_60 = 0;
    private static int LOOP_60_90 = 1;
    private static int LOOP_120_180 = 2;
    private static int LOOP_180_240 = 3;
    private static int LOOP_240_300 = 4;
    private static int LOOP_300_360 = 5;

    /// <summary>
    /// Rule codes in step columns 0 and 2: MANDATORY requires the state to equal the value, CANT_BE
    /// requires it to differ, and ANY accepts every state.
    /// </summary>
    private static int MOVEMENT_MANDATORY = 1;
    private static int MOVEMENT_CANT_BE = -1;
    private static int MOVEMENT_ANY = 0;
    private float angleInicial = 0;

    /// <summary>
    /// Current row of looping; it is at most 5 between ticks because reaching 6 resets it to 0.
    /// </summary>
    private int ctdLoop = 0;

    /// <summary>
    /// Each row is the [min, max] range of the aircraft's up.y for one quadrant; ranges share
    /// boundary values, for example 0.5 sits in both row 0 and row 1.
    /// </summary>
    private float[,] looping = new float[,] {
            { 0.5f, 1f },    //0       60
            { 0f, 0.5f },    //1       90
            { -0.5f, 0f },   //2       180
            { -1, -0.5f },   //3       240
            { -0.5f, 0 },    //4       300
            { 0, 0.5f },     //5       360
            { 0.5f, 1f }     //6       0
        };


    // Use this for initialization
    void Start()
    {
        // lenght must be set before checkLoop runs, since it decides when a manoeuvre is complete.
        for (int i = 0; i < lstManouvers.Length; i++)
        {
            lstManouvers[i].step = 0;
            lstManouvers[i].lenght = lstManouvers[i].manouverSteps.GetLength(0);
        }
        // Polls every 0.1 s until an aircraft exists.
        InvokeRepeating("findAircraft", 0.1f, 0.1f);
    }

    /// <summary>
    /// Stops polling once found, and cancels any existing checkManouvers repeater before starting
    /// one, so only one runs.
    /// </summary>
    public void findAircraft()
    {
        planeControl = FindObjectOfType<TGPlaneControl>();
        if(planeControl != null)
        {
            CancelInvoke("findAircraft");
            airplaneController = planeControl.GetComponent<AirplaneController>();

            CancelInvoke("checkManouvers");
            InvokeRepeating("checkManouvers", 0.1f, 0.1f);
        }
    }


    /// <summary>
    /// Direction flags: set in quadrant 1 from the sign of upAxis.z, then narrowed in quadrant 5.
    /// </summary>
    private bool loopNormal;
    private bool loopInvertido;
    private void checkLoop()
    {
        // posição para poder ser considerado Manobra da Voltinha
        // Sendo 5 -> Está 360
        // 6 -> Volta o 0

        Vector3 upAxis = planeControl.transform.up;   //EIXO QUE CAUSA O LOOP     Eixo Y
        // Only the sign of forwardAxis.z is used, to flip upAxis.z. ctdLoop then stays put if up.y
        // is in its row, moves to the next row if up.y is there, and otherwise drops to 0.
        // Example: ctdLoop 0 with y = 0.3 misses [0.5, 1], hits row 1's [0, 0.5] and becomes 1.
        // Because the current row is tested first, a boundary value such as y = 0.5 keeps it.
        Vector3 forwardAxis = planeControl.transform.forward;    //EIXO QUE AUXILIA A OBTER O EIXO    Eixo Z

        //Multiplica o Y pelo sinal do Z
        upAxis.z *= forwardAxis.z < 0 ? -1 : 1;

        //VERIFICA SE O EIXO ESTÁ DENTRO DO MESMO QUADRANTE OU ENTÃO SE ESTÁ EM UM ANTERIOR(SENTIDO HORÁRIO)
        ctdLoop = (upAxis.y >= looping[ctdLoop, 0] && upAxis.y <= looping[ctdLoop, 1] ? ctdLoop :
        (upAxis.y >= looping[ctdLoop + 1, 0] && upAxis.y <= looping[ctdLoop + 1, 1] ? ctdLoop + 1 : 0));

        //SE O EIXO ESTIVER NO QUADRANTE 1, VERIFICA SE É LOOP NORMAL OU INVERTIDO
        if (ctdLoop == 1)
        {
            // In quadrant 1, upAxis.z <= 0 marks a normal loop and anything else an inverted one;
            // this is recomputed on every tick spent in that quadrant.
            loopNormal = (upAxis.z <= 0 ? true : false);
            loopInvertido = !loopNormal;
            // Stores the sign-adjusted upAxis.z seen in quadrant 1.
            angleInicial = upAxis.z;
            angleInicial = angleInicial > 180 ? angleInicial - 360f : angleInicial;
        }

        //SE O EIXO ESTIVER NO QUADRANTE 5, PROCESSA SE É NORMAL OU INVERTIDO
        if (ctdLoop == 5)
        {
            // In quadrant 5, loopNormal survives only if upAxis.z is now positive, and
            // loopInvertido only if it is zero or negative.
            if (loopNormal)
            {
                loopNormal = (upAxis.z > 0 ? true : false);
            }
            if (loopInvertido)
            {
                loopInvertido = (upAxis.z <= 0 ? true : false);
            }
        }

        //SE O EIXO ESTIVER NO QUADRANTE 6, QUE É O QUADRANTE 0, ZERA O CONTADOR DE QUADRANTE, FINALIZANDO O LOOPING
        if (ctdLoop >= looping.GetLength(0) - 1)
        {
            // Row 6 is the last, so reaching it resets ctdLoop to 0 before the step checks. This
            // keeps ctdLoop + 1 inside the seven-row table on the next tick and lets rows
            // targeting LOOP_0_60 match in the same tick.
            ctdLoop = 0;
        }

        //ATUALIZA SE ESTÁ ORIENTADO PARA ROLL (EIXO AILERON)
        //ATUALIZA SE ESTÁ ORIENTADO PARA PITCH (EIXO ELEVATOR)
        int elevator = (int)(airplaneController.axisElevator * 10);
        int aileron = (int)(airplaneController.axisAileron * 10);
        // Dead zone of 3 on the scaled axes, separate from each manoeuvre's damp; with it, 0.35
        // reads as neutral and 0.45 as up or right.
        int damp = 3;

        STATE_ROLL = (aileron <= damp && aileron >= -damp ? MOVEMENT_ROLL_ZERO : (aileron > 0 ? MOVEMENT_ROLL_RIGHT : MOVEMENT_ROLL_LEFT));
        STATE_PITCH = (elevator <= damp && elevator >= -damp ? MOVEMENT_PITCH_ZERO : (elevator > 0 ? MOVEMENT_PITCH_UP : MOVEMENT_PITCH_DOWN));


        for (int i = 0; i < lstManouvers.Length; i++)
        {
            // MANDATORY needs STATE_PITCH to equal the row's pitch value, CANT_BE needs it to
            // differ, and ANY passes.
            bool pitchCorrect = (lstManouvers[i].manouverSteps[lstManouvers[i].step, 0] == MOVEMENT_MANDATORY ?
                                    STATE_PITCH == lstManouvers[i].manouverSteps[lstManouvers[i].step, 1] :
                                    (lstManouvers[i].manouverSteps[lstManouvers[i].step, 0] == MOVEMENT_CANT_BE ?
                                        !(STATE_PITCH == lstManouvers[i].manouverSteps[lstManouvers[i].step, 1]) :
                                        true));

            // Same rule as pitch, applied to columns 2 and 3 with STATE_ROLL.
            bool rollCorrect = (lstManouvers[i].manouverSteps[lstManouvers[i].step, 2] == MOVEMENT_MANDATORY ?
                                    STATE_ROLL == lstManouvers[i].manouverSteps[lstManouvers[i].step, 3] :
                                    (lstManouvers[i].manouverSteps[lstManouvers[i].step, 2] == MOVEMENT_CANT_BE ?
                                        !(STATE_ROLL == lstManouvers[i].manouverSteps[lstManouvers[i].step, 3]) :
                                        true));

            //SE O MOVIMENTO ATUAL EST CERTO
            if (pitchCorrect && rollCorrect)
            {
                //SE O QUADRANTE ATUAL (CONTADOR) FOR O MESMO DE TERMÉNIO, SE SOMA + 1 NO PASSO PARA SE CHEGAR NA 
                //PROXIMA OPERAÇÃO EXECUTAR

                if (ctdLoop == lstManouvers[i].manouverSteps[lstManouvers[i].step, 4])
                {
                    // Reached only when the inputs match and ctdLoop equals the row's target
                    // quadrant; matching inputs in any other quadrant neither advance the step nor
                    // count as a miss. The step advances at most one row per tick.
                    lstManouvers[i].step++;
                    lstManouvers[i].ctdDamp = 0;


                    //SE O NUMERO DE PASSOS CHEGOU AO TAMANHO FINAL DOS PASSOS, A MANOBRA FOI REALIZADA
                    if (lstManouvers[i].step >= lstManouvers[i].lenght)
                    {
                        // Spawns the label and then reports the manoeuvre id; FindObjectOfType
                        // must find a MissionController for the report call.
                        manouverComplete(lstManouvers[i].name);
                        mc = FindObjectOfType<MissionController>();
                        
                        mc.CheckMissionIsCompleted(lstManouvers[i].idManouver);
                        // With resetOthers every manoeuvre restarts, including ones partly done;
                        // Half Cuban resets only itself, so progress on others survives its
                        // completion.
                        if (lstManouvers[i].resetOthers)
                        {
                            //ZERA OS PASSOS DE TODAS AS MANOBRAS
                            for (int j = 0; j < lstManouvers.Length; j++)
                            {
                                lstManouvers[j].step = 0;
                            }
                        }
                        else
                        {
                            lstManouvers[i].step = 0;
                        }
                    }
                }
            }
            //SE O MOVIMENTO ATUAL ESTIVER ERRADO, CONTROLA O DAMP
            else
            {
                // Misses add up since the last step advance. With damp 5, five misses raise
                // ctdDamp to 5 and the sixth resets the step; with damp 0, the first miss resets
                // it.
                if (lstManouvers[i].ctdDamp >= lstManouvers[i].damp)
                {
                    lstManouvers[i].step = 0;
                    lstManouvers[i].ctdDamp = 0;
                }
                else
                {
                    lstManouvers[i].ctdDamp++;
                }
            }

        }
    }

    void checkManouvers()
    {
        // Guards ticks after the aircraft is destroyed, while the repeater keeps running.
        if ((planeControl == null))
        {
            return;
        }

        checkLoop();
    }

    private void manouverComplete(string name)
    {
        // The label appears at the aircraft's position with no rotation, and the name is set on
        // both the root and its first child.
        GameObject texto = Instantiate(manouverText, planeControl.transform.position, Quaternion.identity);
        texto.GetComponent<ManouverTextManager>().setTexto(name);
        texto.transform.GetChild(0).GetComponent<ManouverTextManager>().setTexto(name);

        // Font size scales with the aircraft's distance from the world origin over 80; at 160
        // units the scale is 2, so size 20 becomes 40, and at the origin it becomes 0.
        float scale = Vector3.Distance(airplaneController.transform.position, Vector3.zero) / 80;
        texto.GetComponent<TextMesh>().fontSize = (int)(texto.GetComponent<TextMesh>().fontSize * scale);
        texto.transform.GetChild(0).GetComponent<TextMesh>().fontSize = (int)(texto.transform.GetChild(0).GetComponent<TextMesh>().fontSize * scale);
    }
}
