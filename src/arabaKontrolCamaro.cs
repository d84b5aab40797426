/*
 * Drives a four-wheel car from touch UI callbacks: gasDurum, brakeDurum, ileriVites, geriVites and
 * their off variants set a static throttle sign, a direction flag, rear brake torque, lights and
 * shown objects. Each frame Update turns that state into rear motor torque within a speed window,
 * steers the front wheels from the Steering component fetched in Start, and derives engine rpm
 * from the rear wheels and the current gear. That rpm feeds two display scripts, the audio pitch
 * and ShiftGears.
 */
using System;
using UnityEngine;

[Serializable]
public class arabaKontrolCamaro : MonoBehaviour
{
	public float direksiyonk;
	private Steering csScript;
    public Light Lgeri;
    public Light Rgeri;
    public GameObject geri;
    public GameObject geri2;

    public WheelCollider WheelFR;
    public WheelCollider WheelFL;
    public WheelCollider WheelRR;
    public WheelCollider WheelRL;
    public Transform WheelFRT;
    public Transform WheelFLT;
    public Transform WheelRRT;
    public Transform WheelRLT;
    public float maxTorque = 50;
    public float lowestSteerAtSpeed = 50;
    public float lowSpeedAngel = 10;
    public float highSpeedAngel = 1;
    public float decelerationSpeed = 40.0f;
    public float currentSpeed = 50.0f;
    public float topSpeed = 150.0f;
    public float maxReverseSpeed = 30f;
    public GameObject ilerigit;
    public GameObject gerigit;
    public GUITexture ilerivites;
    public GUITexture gerivites;

    [NonSerialized]
    public static int motorInputTouch;
    [NonSerialized]
    public static bool vitesmi;
    public bool ileriv;
    public bool geriv;
    public bool gasdurum;
    public bool brakedurum;

    //CONTROL
    public float MaxEngineRPM = 3000.0f;
    public float MinEngineRPM = 1000.0f;
    public float EngineRPM = 0.0f;
    public float[] GearRatio;
    public int CurrentGear;
    public Transform COM;

    public float Speed;
    public float SteerAngle = 10;

    public callguitextre callScript;
    public callguitexture2 callScript2;

    public void Awake()
    {
        Input.multiTouchEnabled = true;
        vitesmi = true;

        // Dim level 0.2 is the resting light; brakeDurum raises it to 0.4.
        Lgeri.GetComponent<Light>().intensity = 0.2f;
        Rgeri.GetComponent<Light>().intensity = 0.2f;

        geri.gameObject.SetActive(false);
        geri2.gameObject.SetActive(false);
    }

    // Use this for initialization
    public void Start()
    {

        csScript = GetComponent<Steering>();
		
        ilerigit.SetActive(false);
        gerigit.SetActive(true);
        // Scales the COM marker's local position by the car's scale per axis, e.g. (0, -0.5, 0.2)
        // at scale 2 gives (0, -1, 0.4).
        GetComponent<Rigidbody>().centerOfMass=new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);

        motorInputTouch = 0;
    }

    public void FixedUpdate()
    {
        // ShiftGears also runs in Update, so the gear is checked in both the physics and the frame
        // loop.
        ShiftGears();
    }

    // Update is called once per frame
    public void Update()
    {
        // These receive the rpm from the previous frame, since EngineRPM is only refreshed below.
        if (callScript != null)
            callScript.Hiz = EngineRPM;
        if (callScript2 != null)
            callScript2.Hiz = EngineRPM;
        // Rear wheels at 100 and 120 rpm with a gear ratio of 4 give 440; reversing gives a
        // negative value.
        EngineRPM = ((WheelRL.rpm + WheelRR.rpm) / 2) * GearRatio[CurrentGear];

        Speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        // Drag grows with speed: 20 m/s gives a drag of 0.2.
        GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 100;

        ShiftGears();

        // For example, 1500 of 3000 rpm gives a pitch of 1.08; the abs keeps reverse rpm positive.
        GetComponent<AudioSource>().pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0.58f;

       if(!(GetComponent<AudioSource>().pitch <= 2f))
                GetComponent<AudioSource>().pitch = 2f;

        WheelFL.steerAngle = SteerAngle * csScript.GetClampedValue();
        WheelFR.steerAngle = SteerAngle * csScript.GetClampedValue();

        // Circumference in metres times rpm times 60 gives metres per hour, and dividing by 1000
        // gives km/h; this is negative when the wheel turns backwards.
        currentSpeed = 2 * Mathf.PI * WheelRR.radius * WheelRR.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);
        // Torque is applied only strictly between -maxReverseSpeed and topSpeed (by default -30
        // and 150); outside that window the motor is cut.
        if (currentSpeed < topSpeed && currentSpeed > -maxReverseSpeed)
        {
            WheelRR.motorTorque = maxTorque * motorInputTouch;
            WheelRL.motorTorque = maxTorque * motorInputTouch;

        }
        else
        {

            WheelRR.motorTorque = 0;
            WheelRL.motorTorque = 0;

        }
    }

    public void ileriVites()
    {
        ilerigit.SetActive(true);
        gerigit.SetActive(false);
        vitesmi = false;
        geri.gameObject.SetActive(true);
        geri2.gameObject.SetActive(true);
    }

    public void geriVites()
    {
        ilerigit.SetActive(false);
        gerigit.SetActive(true);
        vitesmi = true;
        geri.gameObject.SetActive(false);
        geri2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Brakes only the rear wheels and leaves motorInputTouch unchanged, so throttle stays set
    /// until brakeDurumoff or gasDurumoff clears it.
    /// </summary>
    public void brakeDurum()
    {
        brakedurum = true;
        gasdurum = false;
        WheelRR.brakeTorque = 25;
        WheelRL.brakeTorque = 25;

        Lgeri.GetComponent<Light>().color = Color.red;
        Rgeri.GetComponent<Light>().color = Color.red;
        Lgeri.GetComponent<Light>().intensity = 0.4f;
        Rgeri.GetComponent<Light>().intensity = 0.4f;
    }

    public void brakeDurumoff()
    {
        brakedurum = false;
        gasdurum = false;
        WheelRR.brakeTorque = 0;
        WheelRL.brakeTorque = 0;

        motorInputTouch = 0;
        Lgeri.GetComponent<Light>().intensity = 0.2f;
        Rgeri.GetComponent<Light>().intensity = 0.2f;
    }

    public void gasDurumoff()
    {
        motorInputTouch = 0;
    }
    public void gasDurum()
    {
        brakedurum = false;
        gasdurum = true;
        // Both branches clear the brakes and dim the lights in the same way; only the throttle
        // sign differs.
        if (vitesmi)
        {
            motorInputTouch = 1;
            WheelRR.brakeTorque = 0;
            WheelRL.brakeTorque = 0;

            Lgeri.GetComponent<Light>().intensity = 0.2f;
            Rgeri.GetComponent<Light>().intensity = 0.2f;
            Debug.Log(motorInputTouch);
        }
        else if (!vitesmi)
        {
            motorInputTouch = -1;
            WheelRR.brakeTorque = 0;
            WheelRL.brakeTorque = 0;

            Lgeri.GetComponent<Light>().intensity = 0.2f;
            Rgeri.GetComponent<Light>().intensity = 0.2f;
            Debug.Log(motorInputTouch);
        }


    }

    /// <summary>
    /// Checks only when rpm reaches a limit; the gear stays unchanged if no ratio qualifies. The
    /// tests use the front-left wheel's rpm, while EngineRPM comes from the rear wheels.
    /// </summary>
    public void ShiftGears()
    {
        int AppropriateGear;
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;

            // Takes the first index whose ratio keeps rpm under the max, e.g. ratios {4, 2, 1} at
            // 800 rpm: 3200 fails and 1600 passes, so gear 1.
            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (WheelFL.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }

            }

            CurrentGear = AppropriateGear;
        }

        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            // Searches from the last index down, so the highest index that keeps rpm above the
            // minimum wins.
            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (WheelFL.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }

            }

            CurrentGear = AppropriateGear;
        }
    }
}
