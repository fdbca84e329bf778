/*
 * Drives a physics motorcycle in Unity and runs the level's timers and win or loss checks.
 * FixedUpdate counts down the race and checkpoint clocks, works out reversing from motorInput and
 * forward velocity, sets brake torque and schedules gear changes. Update places the visual wheels,
 * leans the chassis, handles reward flags, adds up distance, checks speed-hold goals and sets
 * steering, engine sound and motor torque. Tuning comes from a BikeUpgrade component and
 * PlayerPrefs in Start, and many branches key on the PlayerPrefs "SelectedLevel" integer. Other
 * scripts reach it through the static Inst and the static flags Rewarddone, Rewardcloseddone and
 * timestart, which Start clears and startdealy sets one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity adds a Rigidbody alongside this component, so the GetComponent&lt;Rigidbody&gt; call in
/// Start has one to find.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RMCRealisticMotorcycleController : MonoBehaviour
{
    //Public
    public static RMCRealisticMotorcycleController Inst { get; set; }
    /// <summary>
    /// Multiplies the summed wheel rpm in Engine's EngineRPM formula, so a larger value reaches the
    /// shift points at lower wheel speeds.
    /// </summary>
    public float gearShiftRate = 10f;
    /// <summary>
    /// _totalGears turns this count into the highest gear index: 6 gears gives indices 0 to 5, and
    /// ShiftGears never upshifts past 5.
    /// </summary>
    public int totalGears = 6;
    public float chassisVerticalLean = 4f;
    public float chassisHorizontalLean = 4f;
    public float EngineTorque = 1500f;
    public float MaxEngineRPM = 6000f;
    public float MinEngineRPM = 1000f;
    /// <summary>
    /// Overwritten every Update by Engine, which blends from defsteerAngle (the value this holds at
    /// Start) toward highSpeedSteerAngle as Speed rises.
    /// </summary>
    public float SteerAngle = 40f;
    public float highSpeedSteerAngle = 5f;
    public float highSpeedSteerAngleAtSpeed = 80f;
    /// <summary>
    /// In km/h, like Speed; Start replaces the inspector value with the BikeUpgrade entry for the
    /// saved speed level.
    /// </summary>
    public float maxSpeed = 180f;
    public float Brake = 2500f;

    Rigidbody rigid;
    public WheelCollider FrontWheelCollider;
    public WheelCollider RearWheelCollider;
    public Transform FrontWheelTransform;
    public Transform RearWheelTransform;
    public Transform Fender;
    public Transform SteeringHandlebar;
    public Transform COM;
    public bool changingGear;
    [HideInInspector]
    public float[] gearSpeed;
    public int currentGear;
    public GameObject chassis;
    float horizontalLean;
    float verticalLean;
    [HideInInspector]
    public AnimationCurve[] engineTorqueCurve;
    [HideInInspector]
    public float Speed;
    float EngineRPM;
    public float motorInput;
    float defsteerAngle;
    /// <summary>
    /// Highest usable gear index, one below totalGears.
    /// </summary>
    int _totalGears { get { return totalGears - 1; } }

    [HideInInspector]
    public bool brakingNow;

    /// <summary>
    /// Filled by SmokeInit; index 0 sits on the front wheel and index 1 on the rear.
    /// </summary>
    List<GameObject> WheelParticles = new List<GameObject>();
    [HideInInspector]
    public float steerInput;
    [HideInInspector]
    public bool crashed;
    /// <summary>
    /// Accumulated spin angles in degrees for the front and rear wheel meshes, advanced each frame
    /// in WheelAlign.
    /// </summary>
    float RotationValue1;
    float RotationValue2;
    bool reversing;

    AudioSource engineStartAudio;
    public AudioClip engineStartClip;
    AudioSource engineAudio;
    public AudioClip engineClip;
    AudioSource skidAudio;
    public AudioClip skidClip;
    AudioSource crashAudio;
    public AudioClip[] crashClips;
    AudioSource gearShiftingSound;
    public AudioClip[] gearShiftingClips;
    //Slip Prefab
    public GameObject WheelSlipPrefab;

    //Exhaust gas prefab
    public ParticleEmitter[] normalExhaustGas;
    public ParticleEmitter[] heavyExhaustGas;


    //Motorcycle Dash board
    public GameObject SpeedText;
    public GameObject TimeText;

    [HideInInspector]
    public int time;
    [HideInInspector]
    public int speed;
    /// <summary>
    /// Running distance built up in Update from the integer speed over each frame's duration.
    /// </summary>
    public float TotalDistance;

    /// <summary>
    /// Remaining race seconds per level, indexed by T; FixedUpdate counts the current entry down
    /// and reward handling adds to it.
    /// </summary>
    public float[] racetime;
    [HideInInspector]
    public float Second;
    [HideInInspector]
    public float Minute;
    [HideInInspector]
    public float TimeLeft;
    [HideInInspector]
    public float starttime;

    [HideInInspector]
    public float CheckpointMinute, CheckpointSecond;

    /// <summary>
    /// Index into racetime, set in Start as SelectedLevel minus 3.
    /// </summary>
    [HideInInspector]
    public int T;
    [HideInInspector]
    public float Checkpointtime;
    [HideInInspector]
    public float LastTime;
    [HideInInspector]
    public float LastTimeMinute, LastTimeSecond;
    [HideInInspector]
    public float LastLevelTime;

    public GameObject Glass;
    public GameObject cam;
    [HideInInspector]
    public float TurningSpeed;

    private void Awake()
    {
        // Set in Awake so other scripts can reach Inst from their Start, which runs after every
        // Awake.
        Inst = this;
    }
    // Use this for initialization
    void Start()
    {        
        // Scales button steering in Engine; PlayerPrefs.GetFloat gives 0 when the key was never
        // saved.
        TurningSpeed = PlayerPrefs.GetFloat("TurningSpeed");
        timestart = false;
        Rewarddone = false;
        Rewardcloseddone = false;
        // Each upgrade level is saved under the game object's name plus a suffix and indexes the
        // matching BikeUpgrade array, starting at level 0 when nothing is saved.
        maxSpeed = GetComponent<BikeUpgrade>().MaxSpeed[PlayerPrefs.GetInt(gameObject.name + "SpeedLevel", 0)];
        EngineTorque = GetComponent<BikeUpgrade>().Acceleration[PlayerPrefs.GetInt(gameObject.name + "AccelerationLevel", 0)];
        Brake = GetComponent<BikeUpgrade>().Brakeing[PlayerPrefs.GetInt(gameObject.name + "BrakeLevel", 0)];

        // Glass is the overlay OnCollisionEnter shows on a car hit and ImageOff hides again.
        Glass = GameObject.Find("PlayModeCanvas").transform.Find("Glass").gameObject;
        SoundsInitialize();
        if (WheelSlipPrefab)
        {
            SmokeInit();
        }

        rigid = GetComponent<Rigidbody>();
        // Freezing the Z rotation keeps the physics body from rolling over; FixedUpdate also
        // forces the Z euler angle to 0.
        rigid.constraints = RigidbodyConstraints.FreezeRotationZ;
        // The COM marker's local position is multiplied component-wise by the bike's scale, so (0,
        // 0.5, 0) at scale 2 gives (0, 1, 0); Lean repeats this every frame.
        rigid.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        // Caps the body's spin rate at 2 radians per second.
        rigid.maxAngularVelocity = 2;
        // Engine and Update's distance step only run their normal paths at a time scale of exactly
        // 1, so the scale is reset here.
        Time.timeScale = 1;
        defsteerAngle = SteerAngle;
        // Timers stay frozen for one second until startdealy sets timestart.
        Invoke("startdealy", 1.0f);
        BikeLastPostion = GameObject.Find("LastPosition").gameObject;
        // Snapshots the bike's pose 3 seconds in and then every 4 seconds; ImageOff teleports the
        // bike back to that snapshot.
        InvokeRepeating("lastPosition", 3, 4);
        // Maps level numbers onto racetime indices: level 3 reads racetime[0], level 13 reads
        // racetime[10].
        T = PlayerPrefs.GetInt("SelectedLevel", 0) - 3;
       
        // GameObject.Find matches the name exactly as written, including its trailing space.
        cam = GameObject.Find("RMCMainCamera ");
        // The level flag only decides whether startdealy records LastTime.
        if (PlayerPrefs.GetString("SceneName") == "level")
        {
            level = true;
        }

        // Checkpoint levels 4 and 12 give half the race time to the first checkpoint: a race time
        // of 120 starts the checkpoint clock at 60.
        if (PlayerPrefs.GetInt("SelectedLevel", 0) == 4 || PlayerPrefs.GetInt("SelectedLevel", 0) == 12)
        {
            Checkpointtime = racetime[T] / 2;
        }

        // Levels 7 and 11 are speed-hold levels; Highspeed1 marks level 7, which highspeed gives
        // the easier 75 km/h for 10 s goal instead of 80 km/h for 12 s.
        if (PlayerPrefs.GetInt("SelectedLevel", 0) == 7 || PlayerPrefs.GetInt("SelectedLevel", 0) == 11)
        {
            Highspeed = true;
        }
        if(PlayerPrefs.GetInt("SelectedLevel", 0) == 7)
        {
            Highspeed1 = true;
        }

        // The pref defaults to 1, so sound is on until it is saved as something else;
        // SoundsInitialize reads the same pref, so engineAudio exists whenever Sound is true.
        if (PlayerPrefs.GetInt("Sound",1) == 1)
        {
            Sound = true;
        }

        // Levels 5 and 13 replace their race time with the elapsed time OnTriggerEnter saved at
        // the end of level 4 or 12: 75 saved seconds gives a 75 s race and a 37.5 s checkpoint.
        if (PlayerPrefs.GetInt("SelectedLevel", 0) == 5|| PlayerPrefs.GetInt("SelectedLevel", 0) == 13)
        {
            racetime[T] = PlayerPrefs.GetFloat("LastTime");           
            Checkpointtime = racetime[T] / 2;
        }


    }

    bool level;
   
    bool Highspeed;
    bool Highspeed1;

    bool Sound;
    /// <summary>
    /// Static flags are shared by every bike instance and set by code outside this class; Update
    /// clears each one after acting on it.
    /// </summary>
    public static bool Rewarddone = false;
    public static bool Rewardcloseddone;
    public static bool timestart;

    [SerializeField]
    GameObject BikeLastPostion;
    [HideInInspector]
    public float lasttime;

    /// <summary>
    /// Starts the countdowns and, on scenes marked as levels, records the starting race time so
    /// OnTriggerEnter can later compute the elapsed time.
    /// </summary>
    public void startdealy()
    {
        timestart = true;
        if (level)
        {
            LastTime = racetime[T];
        }
    }

    //Sound Works
    public AudioSource CreateAudioSource(string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject audioSource = new GameObject(audioName);

        audioSource.transform.position = transform.position;
        audioSource.transform.rotation = transform.rotation;
        audioSource.transform.parent = transform;
        audioSource.AddComponent<AudioSource>();
        audioSource.GetComponent<AudioSource>().minDistance = minDistance;
        audioSource.GetComponent<AudioSource>().volume = volume;
        audioSource.GetComponent<AudioSource>().clip = audioClip;
        audioSource.GetComponent<AudioSource>().loop = loop;
        audioSource.GetComponent<AudioSource>().spatialBlend = 1;

        if (playNow) { audioSource.GetComponent<AudioSource>().Play(); }
        if (destroyAfterFinished) { Destroy(audioSource, audioClip.length); }
        return audioSource.GetComponent<AudioSource>();
    }

    /// <summary>
    /// The looping engine and skid sources start at volume 0 and are raised later by Engine and
    /// SkidAudio; the start sound plays once at 0.7 and removes itself.
    /// </summary>
    public void SoundsInitialize()
    {
        if (PlayerPrefs.GetInt("Sound",1) ==1)
        {
            engineAudio = CreateAudioSource("engineSound", 5, 0, engineClip, true, true, false);
            skidAudio = CreateAudioSource("skidSound", 5, 0, skidClip, true, true, false);
            engineStartAudio = CreateAudioSource("engineStartSound", 5, 0.7f, engineStartClip, false, true, true);
        }
        
    }

    /// <summary>
    /// Spawns two copies of WheelSlipPrefab, then gathers them by the "(Clone)" suffix Unity adds
    /// to instantiated names and parents the first to the front wheel and the second to the rear.
    /// </summary>
    public void SmokeInit()
    {
        string WheelSlipPrefabName = WheelSlipPrefab.name + "(Clone)";
        for (int i = 0; i < 2; i++)
        {
            Instantiate(WheelSlipPrefab, transform.position, transform.rotation);
        }
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
        {
            if (go.name == WheelSlipPrefabName) { WheelParticles.Add(go); }
        }
        WheelParticles[0].transform.position = FrontWheelCollider.transform.position;
        WheelParticles[1].transform.position = RearWheelCollider.transform.position;
        WheelParticles[0].transform.parent = FrontWheelCollider.transform;
        WheelParticles[1].transform.parent = RearWheelCollider.transform;
    }

    void FixedUpdate()
    {
        if (timestart)
        {
            // Only these level numbers run a race countdown; 125.4 seconds left shows as Minute 2
            // and Second 5.4.
            if (PlayerPrefs.GetInt("SelectedLevel", 0) == 3 || PlayerPrefs.GetInt("SelectedLevel", 0) == 4 || PlayerPrefs.GetInt("SelectedLevel", 0) == 5 || PlayerPrefs.GetInt("SelectedLevel", 0) == 9 || PlayerPrefs.GetInt("SelectedLevel", 0) == 12 || PlayerPrefs.GetInt("SelectedLevel", 0) == 13)
            {
                racetime[T] -= Time.deltaTime;
                Minute = Mathf.Floor(racetime[T] / 60);
                Second = racetime[T] % 60;
            }
        }

        // The float remainder can show values such as 59.7, so the displayed seconds are held at
        // 59.
        if (Second > 59)
        {
            Second = 59;
        }

        // Once racetime goes below zero, Floor makes Minute -1 and this calls Gameover on every
        // physics step while the value stays negative.
        if (Minute < 0)
        {
            Second = 0;
            Minute = 0;
            transform.GetComponentInChildren<LookAt>().Gameover();
        }

        if (timestart)
        {
            // Checkpoint clocks run only on levels 4, 5, 12 and 13 and split into minutes and
            // seconds the same way as the race clock.
            if (PlayerPrefs.GetInt("SelectedLevel", 0) == 4 || PlayerPrefs.GetInt("SelectedLevel", 0) == 5 || PlayerPrefs.GetInt("SelectedLevel", 0) == 12 || PlayerPrefs.GetInt("SelectedLevel", 0) == 13)
            {
                Checkpointtime -= Time.deltaTime;
                CheckpointMinute = Mathf.Floor(Checkpointtime / 60);
                CheckpointSecond = Checkpointtime % 60;
            }
        }


        if (CheckpointSecond > 59)
        {
            CheckpointSecond = 59;
        }

        if (CheckpointMinute < 0)
        {
            CheckpointSecond = 0;
            CheckpointMinute = 0;
            // The checkpoint timeout ends the game only while the fourth child of the "Slider"
            // object is inactive.
            if (!GameObject.Find("Slider").transform.GetChild(3).gameObject.activeSelf)
            {
                transform.GetComponentInChildren<LookAt>().Gameover();
            }
        }


        // Negative input means reverse only when the bike is already moving backward along its own
        // Z axis; otherwise Braking treats it as a brake.
        if (motorInput < 0)
        {
            if (transform.InverseTransformDirection(rigid.velocity).z < 0)
            {
                reversing = true;
            }
            else
                reversing = false;
        }
        else
            reversing = false;


        Speed = rigid.velocity.magnitude * 3.6f;
        // Clears any roll the physics step left so the body stays upright; the visible lean comes
        // from the chassis in Lean.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        // Braking needs reversing from the block above, and ShiftGears uses the EngineRPM Engine
        // last computed in Update.
        Braking();
        ShiftGears();
        Smoke();
	}

	void Update()
	{
       
		// Visual work runs every frame: wheel meshes first, then the chassis tilt.
		WheelAlign();
		Lean();
       
              // Rewarddone is raised elsewhere; timed levels get 10 more seconds and a 10-second
              // checkpoint, time resumes at scale 1, and the listed levels load another scene
              // instead.
              if (Rewarddone)
        {
            Rewarddone = false;
            switch (PlayerPrefs.GetInt("SelectedLevel"))
            {
                case 3: racetime[T] = racetime[T] + 10f;
                    Time.timeScale = 1;
                    break;
                case 4: racetime[T] = racetime[T] + 10f;
                    Checkpointtime = 10;
                    Time.timeScale = 1;
                    break;
                case 5: racetime[T] = racetime[T] + 10f;
                    Checkpointtime = 10;
                    Time.timeScale = 1;
                    break;
                case 6: Time.timeScale = 1;
                    break;
                case 7: Application.LoadLevel("City");
                    break;
                case 8: Application.LoadLevel("Snow");
                    break;
                case 9: racetime[T] = racetime[T] + 10f;
                    Time.timeScale = 1;
                    break;
                case 10: Time.timeScale = 1;
                    break;
                case 11: Application.LoadLevel("Snow");
                    break;
                case 12: racetime[T] = racetime[T] + 10f;
                    Checkpointtime = 10;
                    Time.timeScale = 1;
                    break;
                case 13: racetime[T] = racetime[T] + 10f;
                    Checkpointtime = 10;
                    Time.timeScale = 1;
                    break;
                case 14: Application.LoadLevel("Forest"); break;
            }
        }
        if (Rewardcloseddone)
        {
            LookAt.inst.Gameover();
            Rewardcloseddone = false;
        }        

        if (Time.timeScale == 1)
        {
            // Distance only accumulates at normal time scale: the speed in km/h over the frame's
            // duration, in km.
            speed = Mathf.FloorToInt(rigid.velocity.magnitude * CanvasManager.instance.KMPValue);
            // For a speed of 72 and a frame of 0.02 s this adds 72 * 0.02 / 3600 = 0.0004.
            float Total = speed * Time.deltaTime / 3600f;
            TotalDistance = Total + TotalDistance;
        }
        highspeed();
		Engine();
	}

	/// <summary>
	/// While a gear change is in progress, the throttle axis is clamped to 0 or below so only
	/// braking or reversing gets through; a crash zeroes both inputs.
	/// </summary>
	void Inputs()
	{
		if (!crashed)
		{
			if (!changingGear)
			{
				motorInput = Input.GetAxis("Vertical");
			}
			else
			{
				motorInput = Mathf.Clamp(Input.GetAxis("Vertical"), -1, 0);
			}
			steerInput = Input.GetAxis("Horizontal");
		}
		else
		{
			motorInput = 0;
			steerInput = 0;
		}

		if (motorInput < 0)
		{
			if (transform.InverseTransformDirection(rigid.velocity).z < 0)
			{
				reversing = true;
			}
			else
				reversing = false;
		}
		else
			reversing = false;
	}

	void Engine()
    {
        // Lerp clamps its factor to 0..1: with defaults, 40 km/h gives Lerp(40, 5, 0.5) = 22.5
        // degrees, and 80 km/h or faster gives 5.
        SteerAngle = Mathf.Lerp(defsteerAngle, highSpeedSteerAngle, Speed / highSpeedSteerAngleAtSpeed);

        // Tilt control steers with a fixed 2.5 multiplier; button control uses the saved
        // TurningSpeed instead.
        if (PlayerPrefs.GetString("ControlBy", "Button") == "Tilt")
        {
            FrontWheelCollider.steerAngle = SteerAngle * steerInput * 2.5f;
        }
        else
        {
            FrontWheelCollider.steerAngle = SteerAngle * steerInput * TurningSpeed;
        }
        // Summed wheel rpm is scaled, offset and divided by gear number: wheel rpms of 300 each
        // give (600 * 10 + 1000) / 3 = 2333 in gear index 2, held between MinEngineRPM and
        // MaxEngineRPM.
        EngineRPM = Mathf.Clamp((((Mathf.Abs((FrontWheelCollider.rpm + RearWheelCollider.rpm))) * gearShiftRate) + MinEngineRPM) / ((currentGear + 1)), MinEngineRPM, MaxEngineRPM);
        if (Sound)
        {
            if (Time.timeScale == 1)
            {
                engineAudio.enabled = true;
                // Volume eases toward the throttle clamped to 0.35..0.85, so idling and braking
                // still leave the engine at 0.35.
                engineAudio.volume = Mathf.Lerp(engineAudio.volume, Mathf.Clamp(motorInput, 0.35f, 0.85f), Time.deltaTime * 5);
                // With defaults, 6000 rpm gives (6000 - 666.7) / 7000 = 0.76 and a target pitch of
                // 1.76, while 1000 rpm gives about 1.05.
                engineAudio.pitch = Mathf.Lerp(engineAudio.pitch, Mathf.Lerp(1.0f, 2.0f, (EngineRPM - (MinEngineRPM / 1.5f)) / (MaxEngineRPM + MinEngineRPM)), Time.deltaTime * 5);
                if (engineStartAudio)
                {
                    // Fades the start sound by 0.2 per second; the null check covers the source
                    // being destroyed once its clip ends.
                    engineStartAudio.GetComponent<AudioSource>().volume -= Time.deltaTime / 5;
                }
            }
            else
            {
                // When time is scaled away from 1, such as during a pause, the engine source is
                // disabled; the branch above enables it again once time runs.
                engineAudio.enabled = false;

                engineAudio.volume = 0;
                print("Audio is........................");
            }
            
        }
        // Above maxSpeed drive torque is cut; otherwise forward drive is applied only when not
        // reversing and not mid-shift.
        if (Speed > maxSpeed)
        {
            RearWheelCollider.motorTorque = 0;
        }
        else if (!reversing && !changingGear)
        {
            // Negative input is clamped to 0 here, so braking never adds drive, and the gear's
            // curve shapes torque by speed.
            RearWheelCollider.motorTorque = EngineTorque * Mathf.Clamp(motorInput, 0, 1) * engineTorqueCurve[currentGear].Evaluate(Speed);

        }
        // Reverse drive uses a fifth of the engine torque with the input's negative sign, so 1500
        // at full reverse gives -300, and only below 10 km/h.
        if (reversing)
        {
            if (Speed < 10)
            {
                RearWheelCollider.motorTorque = EngineTorque * motorInput / 5f;
            }
            else
            {
                RearWheelCollider.motorTorque = 0;
            }
        }
    }

    /// <summary>
    /// Inside the 0.05 dead zone both wheels drag at Brake / 25 (100 for 2500); braking puts full
    /// force on the rear and a fifth on the front, so full brake gives rear 2500 and front 500.
    /// </summary>
    public void Braking()
    {
        if (Mathf.Abs(motorInput) <= 0.05f)
        {
            brakingNow = false;
            FrontWheelCollider.brakeTorque = Brake / 25;
            RearWheelCollider.brakeTorque = Brake / 25;
        }
        else if (motorInput < 0 && !reversing)
        {
            brakingNow = true;
            FrontWheelCollider.brakeTorque = Brake * (Mathf.Abs(motorInput) / 5);
            RearWheelCollider.brakeTorque = Brake * Mathf.Abs(motorInput);
        }
        else
        {
            brakingNow = false;
            FrontWheelCollider.brakeTorque = 0;
            RearWheelCollider.brakeTorque = 0;
        }
    }

    /// <summary>
    /// Casts down from each wheel collider's centre over suspension plus radius, scaled by the
    /// bike's Y scale; a hit off the "Bike" layer seats the mesh one radius above the ground, and
    /// no hit hangs it at full suspension extension.
    /// </summary>
    void WheelAlign()
    {
        RaycastHit hit;
        WheelHit CorrespondingGroundHit;
        Vector3 ColliderCenterPoint;
        float travelL;

        //FrontWheel
        ColliderCenterPoint = FrontWheelCollider.transform.TransformPoint(FrontWheelCollider.center);
        FrontWheelCollider.GetGroundHit(out CorrespondingGroundHit);

        if (Physics.Raycast(ColliderCenterPoint, -FrontWheelCollider.transform.up, out hit, (FrontWheelCollider.suspensionDistance + FrontWheelCollider.radius) * transform.localScale.y))
        {
            if (hit.transform.gameObject.layer != LayerMask.NameToLayer("Bike"))
            {
                FrontWheelTransform.transform.position = hit.point + (FrontWheelCollider.transform.up * FrontWheelCollider.radius) * transform.localScale.y;
                // Suspension travel as a fraction of suspensionDistance; here it only picks the
                // colour of the debug force line.
                travelL = (-FrontWheelCollider.transform.InverseTransformPoint(CorrespondingGroundHit.point).y - FrontWheelCollider.radius) / FrontWheelCollider.suspensionDistance;

                //Wheel-ground contact visualization
                Debug.DrawLine(CorrespondingGroundHit.point, CorrespondingGroundHit.point + FrontWheelCollider.transform.up * (CorrespondingGroundHit.force / 8000), (travelL <= 0f) ? Color.magenta : Color.white);
                Debug.DrawLine(CorrespondingGroundHit.point, CorrespondingGroundHit.point - FrontWheelCollider.transform.forward * CorrespondingGroundHit.forwardSlip, Color.green);
                Debug.DrawLine(CorrespondingGroundHit.point, CorrespondingGroundHit.point - FrontWheelCollider.transform.right * CorrespondingGroundHit.sidewaysSlip, Color.red);
            }
        }

        else { FrontWheelTransform.transform.position = ColliderCenterPoint - FrontWheelCollider.transform.up * FrontWheelCollider.suspensionDistance * transform.localScale.y; }

        // Multiplying rpm by 6 converts to degrees per second (rpm * 360 / 60): 100 rpm turns the
        // mesh 600 degrees each second.
        RotationValue1 += FrontWheelCollider.rpm * 6 * Time.deltaTime;
        FrontWheelTransform.transform.rotation = FrontWheelCollider.transform.rotation * Quaternion.Euler(RotationValue1, FrontWheelCollider.steerAngle, FrontWheelCollider.transform.rotation.z);


        //RearWheel    
        ColliderCenterPoint = RearWheelCollider.transform.TransformPoint(RearWheelCollider.center);
        // The rear wheel repeats the front wheel's steps with its own collider and spin angle.
        RearWheelCollider.GetGroundHit(out CorrespondingGroundHit);

        if (Physics.Raycast(ColliderCenterPoint, -RearWheelCollider.transform.up, out hit, (RearWheelCollider.suspensionDistance + RearWheelCollider.radius) * transform.localScale.y))
        {
            if (hit.transform.gameObject.layer != LayerMask.NameToLayer("Bike"))
            {
                RearWheelTransform.transform.position = hit.point + (RearWheelCollider.transform.up * RearWheelCollider.radius) * transform.localScale.y;
                travelL = (-RearWheelCollider.transform.InverseTransformPoint(CorrespondingGroundHit.point).y - RearWheelCollider.radius) / RearWheelCollider.suspensionDistance;
                //Wheel-ground contact visualization
                Debug.DrawLine(CorrespondingGroundHit.point, CorrespondingGroundHit.point + RearWheelCollider.transform.up * (CorrespondingGroundHit.force / 8000), (travelL <= 0f) ? Color.magenta : Color.white);
                Debug.DrawLine(CorrespondingGroundHit.point, CorrespondingGroundHit.point - RearWheelCollider.transform.forward * CorrespondingGroundHit.forwardSlip, Color.green);
                Debug.DrawLine(CorrespondingGroundHit.point, CorrespondingGroundHit.point - RearWheelCollider.transform.right * CorrespondingGroundHit.sidewaysSlip, Color.red);
            }
        }

        else { RearWheelTransform.transform.position = ColliderCenterPoint - RearWheelCollider.transform.up * RearWheelCollider.suspensionDistance * transform.localScale.y; }

        RotationValue2 += RearWheelCollider.rpm * 6 * Time.deltaTime;
        RearWheelTransform.transform.rotation = RearWheelCollider.transform.rotation * Quaternion.Euler(RotationValue2, RearWheelCollider.steerAngle, RearWheelCollider.transform.rotation.z);



        //Steering Handlebar & Front Fender         
        if (SteeringHandlebar) { SteeringHandlebar.transform.rotation = FrontWheelCollider.transform.rotation * Quaternion.Euler(0, FrontWheelCollider.steerAngle, FrontWheelCollider.transform.rotation.z); }
        if (Fender) { Fender.rotation = FrontWheelCollider.transform.rotation * Quaternion.Euler(0, FrontWheelCollider.steerAngle, FrontWheelCollider.transform.rotation.z); }
    }

    public void ShiftGears()
    {
        // Upshifts when below top gear, not already shifting, within 500 rpm of the maximum and
        // with the rear wheel not turning backward.
        if (currentGear < _totalGears && !changingGear && EngineRPM > (MaxEngineRPM - 500) && RearWheelCollider.rpm >= 0)
        {
            StartCoroutine("ChangingGear", currentGear + 1);
        }
        // Near idle, one ChangingGear coroutine is started for every gearSpeed entry that Speed
        // exceeds.
        if (currentGear > 0 && EngineRPM < MinEngineRPM + 500 && !changingGear)
        {
            for (int i = 0; i < gearSpeed.Length; i++)
            {
                if (Speed > gearSpeed[i])
                    StartCoroutine("ChangingGear", i);
            }
        }
    }
    /// <summary>
    /// Blocks further shifts and forward drive for half a second, then commits the new gear.
    /// </summary>
    IEnumerator ChangingGear(int gear)
    {
        changingGear = true;
        yield return new WaitForSeconds(0.5f);
        changingGear = false;
        currentGear = gear;
    }


    void Lean()
    {
        // Pitch rate around the bike's local X is scaled by chassisVerticalLean, eased at 5 per
        // second and held within plus or minus 10 degrees.
        verticalLean = Mathf.Clamp(Mathf.Lerp(verticalLean, transform.InverseTransformDirection(rigid.angularVelocity).x * chassisVerticalLean, Time.deltaTime * 5), -10, 10);
        WheelHit CorrespondingGroundHit;

        FrontWheelCollider.GetGroundHit(out CorrespondingGroundHit);


        // The slip-based value is replaced right below, so the sign comes only from travel
        // direction: -1 moving forward, 1 otherwise.
        float CounterForce = Mathf.Clamp(CorrespondingGroundHit.sidewaysSlip, -1, 1);
        if (transform.InverseTransformDirection(rigid.velocity).z > 0)
        {
            CounterForce = -1.0f;
        }
        else
            CounterForce = 1.0f;


        // Yaw rate drives the side lean: 1 rad/s while moving forward with chassisHorizontalLean 4
        // eases toward -4 degrees, held within plus or minus 50.
        horizontalLean = Mathf.Clamp(Mathf.Lerp(horizontalLean, transform.InverseTransformDirection(rigid.angularVelocity).y * CounterForce * chassisHorizontalLean, Time.deltaTime * 3), -50, 50);

        Quaternion chassisRotation;
        chassisRotation = Quaternion.Euler(verticalLean, chassis.transform.localRotation.y + rigid.angularVelocity.z, horizontalLean);

        chassis.transform.localRotation = chassisRotation;

        // Refreshing the centre of mass every frame keeps it on the COM marker if the marker or
        // the bike's scale changes.
        rigid.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
    }

    /// <summary>
    /// Reads both wheels' ground hits only when SmokeInit has created slip objects.
    /// </summary>
    public void Smoke()
    {
        if (WheelParticles.Count > 0)
        {
            WheelHit CorrespondingGroundHit;
            FrontWheelCollider.GetGroundHit(out CorrespondingGroundHit);
            WheelHit CorrespondingGroundHit1;
            RearWheelCollider.GetGroundHit(out CorrespondingGroundHit1);
        }
    }

    /// <summary>
    /// Skid sound rises with slip: front sideways slip 0.3 and forward slips 0.6 and 0.2 give 0.3 +
    /// 0.8 / 4 = 0.5; otherwise, or below 1 m/s, it fades by 1 per second.
    /// </summary>
    public void SkidAudio()
    {
        if (!skidAudio) return;
        WheelHit CorrespondingGroundHit;
        FrontWheelCollider.GetGroundHit(out CorrespondingGroundHit);

        WheelHit CorrespondingGroundHit1;
        RearWheelCollider.GetGroundHit(out CorrespondingGroundHit1);

        if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 0.25f || Mathf.Abs(CorrespondingGroundHit1.forwardSlip) > 0.5f || Mathf.Abs(CorrespondingGroundHit.forwardSlip) > 0.5f)
        {
            if (rigid.velocity.magnitude > 1)
            {
                skidAudio.volume = Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) + (Mathf.Abs(CorrespondingGroundHit.forwardSlip) + Mathf.Abs(CorrespondingGroundHit1.forwardSlip)) / 4;
            }
            else
            {
                skidAudio.volume -= Time.deltaTime;
            }
        }
        else
        {
            skidAudio.volume -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Called by InvokeRepeating; the saved pose is where ImageOff puts the bike after a car hit.
    /// </summary>
    void lastPosition()
    {
        BikeLastPostion.transform.position = this.gameObject.transform.position;
        BikeLastPostion.transform.rotation = this.gameObject.transform.rotation;
    }

    /// <summary>
    /// Hitting any object whose name contains "Car" shows the overlay, calls CarReset on that
    /// object's FollowAI and turns the camera; levels 6, 8, 10 and 14 then end the game, and every
    /// case restores the bike after one second.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains("Car"))
        {
            Glass.SetActive(true);

            collision.gameObject.GetComponent<RVP.FollowAI>().CarReset();
            cam.transform.RotateAround(Vector3.down, 180);
            if (PlayerPrefs.GetInt("SelectedLevel", 0) == 6 || PlayerPrefs.GetInt("SelectedLevel", 0) == 10 || PlayerPrefs.GetInt("SelectedLevel", 0) == 8 || PlayerPrefs.GetInt("SelectedLevel", 0) == 14)
            {
                StartCoroutine(Gameover());
            }
            StartCoroutine(ImageOff());
        }

        if (collision.contacts.Length > 0)
        {
            // A crash sound plays for impacts faster than 10 m/s that don't involve the bike's
            // parent transform; each sound removes itself when its random clip ends.
            if (collision.relativeVelocity.magnitude > 10 && crashClips.Length > 0 && collision.contacts[0].thisCollider.gameObject.transform != transform.parent)
            {
                crashAudio = CreateAudioSource("crashSound", 5, 1, crashClips[Random.Range(0, crashClips.Length)], false, true, true);
            }
        }
    }

    /// <summary>
    /// After one second, hides the overlay and puts the bike at its last snapshot with all motion
    /// cleared, so it does not carry its crash speed.
    /// </summary>
    IEnumerator ImageOff()
    {
        yield return new WaitForSeconds(1);
        Glass.SetActive(false);
        this.gameObject.transform.position = BikeLastPostion.transform.position;
        this.gameObject.transform.rotation = BikeLastPostion.transform.rotation;
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
    }
    /// <summary>
    /// Waits 0.8 seconds before ending the game so the crash is visible first.
    /// </summary>
    IEnumerator Gameover()
    {
        yield return new WaitForSeconds(0.8f);
        LookAt.inst.Gameover();
    }



    /// <summary>
    /// Reaching a "Level" trigger loses on levels 7, 8, 11 and 14 and wins on others; levels 4 and
    /// 12 also save the elapsed time, starting time minus time left, for levels 5 and 13.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Level")
        {
            print("Collider.................");

            if (PlayerPrefs.GetInt("SelectedLevel", 0) == 7 || PlayerPrefs.GetInt("SelectedLevel", 0) == 8 || PlayerPrefs.GetInt("SelectedLevel", 0) == 11 || PlayerPrefs.GetInt("SelectedLevel", 0) == 14)
            {
                transform.GetComponentInChildren<LookAt>().Gameover();
            }
            else
            {
                transform.GetComponentInChildren<LookAt>().GameWin();

            }
            if (PlayerPrefs.GetInt("SelectedLevel", 0) == 4 || PlayerPrefs.GetInt("SelectedLevel", 0) == 12)
            {
                lasttime = LastTime - racetime[T];
                PlayerPrefs.SetFloat("LastTime", lasttime);
            }
        }

        // In traffic scenes with "NoTraffic", touching a "SideCollider" ends the game at once;
        // otherwise touching anything named with "body" ends it after 0.8 seconds.
        if (PlayerPrefs.GetString("SceneName") == "City" || PlayerPrefs.GetString("SceneName") == "Forest" || PlayerPrefs.GetString("SceneName") == "Snow")
        {
            if (PlayerPrefs.GetString("WayPanel") == "NoTraffic")
            {
                if (other.tag == "SideCollider")
                {
                    LookAt.inst.Gameover();
                }
            }
            else
            {
                if (other.gameObject.name.Contains("body"))
                {
                    StartCoroutine(Gameover());
                }
            }
        }
    }





    /// <summary>
    /// Speed-hold goal: staying at or above the threshold adds up time and shows the marker,
    /// dropping below resets to zero, and once the target time is reached GameWin is called every
    /// frame while the speed holds.
    /// </summary>
    public void highspeed()
    {
        if (Highspeed)
        {
            if (Highspeed1)
            {
                if (speed >= 75)
                {
                    starttime += Time.deltaTime;
                    SceneController.instance.point.gameObject.SetActive(true);
                    if (starttime >= 10)
                    {
                        transform.GetComponentInChildren<LookAt>().GameWin();
                    }
                }
                else
                {
                    starttime = 0;
                    SceneController.instance.point.gameObject.SetActive(false);
                }
            }
            else
            {
                if (speed >= 80)
                {
                    starttime += Time.deltaTime;
                    SceneController.instance.point.gameObject.SetActive(true);
                    if (starttime >= 12)
                    {
                        transform.GetComponentInChildren<LookAt>().GameWin();
                    }
                }
                else
                {
                    starttime = 0;
                    SceneController.instance.point.gameObject.SetActive(false);
                }
            }

        }


    }



}
