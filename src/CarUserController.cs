/*
 * Steers a car from on-screen touch pads when the "EnterVehicle" pref is 1, and from keyboard axes
 * when running in the Windows editor. Awake finds the pad textures by object name, and Start
 * collapses their transforms so that pixelInset alone places them. Each unpaused frame, Update
 * sizes the pads to the screen, turns touches into motorInput and steerInput, calls UserInput,
 * then sets drift from the shoot pad. OnGUI draws the pad visuals and an exit button that leaves
 * the car and clears the pref. Initialize must run first, since it sets car and carData, which
 * OnGUI, UserInput and Destroy use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class CarUserController : VehicleInputController
{

    private Car car;
    private MammothTankCarData carData;
    public GUITexture shootTexture;
    public GUITexture UPTexture;
    public GUITexture DownTexture;
    public GUITexture LeftTexture;
    public GUITexture RightTexture;
    GUISkin myskin;

    // called first
    void Awake()
    {


        // Each named object must exist in the scene with a GUITexture when Awake runs, or the
        // lookup fails.
        shootTexture = GameObject.Find("shoot").GetComponent<GUITexture>();

        UPTexture = GameObject.Find("up").GetComponent<GUITexture>();
        DownTexture = GameObject.Find("down").GetComponent<GUITexture>();
        LeftTexture = GameObject.Find("left").GetComponent<GUITexture>();
        RightTexture = GameObject.Find("right").GetComponent<GUITexture>();

    }
    // Use this for initialization
    void Start()
    {

        myskin = Resources.Load("skin") as GUISkin;


        if (PlayerPrefs.GetInt("EnterVehicle") == 1)
        {

            // With position and scale at zero, a GUITexture's screen rect comes only from its
            // pixelInset, in pixels from the bottom-left corner, which Update sets.
            shootTexture.transform.position = Vector3.zero;
            shootTexture.transform.localScale = Vector3.zero;

            UPTexture.transform.position = Vector3.zero;
            UPTexture.transform.localScale = Vector3.zero;

            DownTexture.transform.position = Vector3.zero;
            DownTexture.transform.localScale = Vector3.zero;

            LeftTexture.transform.position = Vector3.zero;
            LeftTexture.transform.localScale = Vector3.zero;

            RightTexture.transform.position = Vector3.zero;
            RightTexture.transform.localScale = Vector3.zero;


        }


    }
    public override void Initialize()
    {

        // car and carData are assigned only here.
        car = gameObject.GetComponent<Car>();
        carData = car.carData;

        // The sound component is kept in carData so that Destroy can release it.
        carData.sound = gameObject.AddComponent<CarSound>();
        carData.sound.Initialize(carData, car.controller);
    }
    public override void Update()
    {

        // While paused, no input is read, and motorInput, steerInput and drift keep their last
        // values.
        if (Data.pause) return;


        if (PlayerPrefs.GetInt("EnterVehicle") == 1)
        {

            // The rects are recomputed every frame so the pads follow resolution changes. On
            // 1920x1080 the shoot pad sits at x 1728, y 43.2, size 153.6 by 86.4.
            shootTexture.pixelInset = new Rect(Screen.width * 0.9f, Screen.height * 0.04f, Screen.width * 0.08f, Screen.height * 0.08f);

            UPTexture.pixelInset = new Rect(Screen.width * 0.11f, Screen.height * 0.24f, Screen.width * 0.08f, Screen.height * 0.08f);
            DownTexture.pixelInset = new Rect(Screen.width * 0.11f, Screen.height * 0.02f, Screen.width * 0.08f, Screen.height * 0.08f);
            LeftTexture.pixelInset = new Rect(Screen.width * 0.02f, Screen.height * 0.13f, Screen.width * 0.08f, Screen.height * 0.08f);
            RightTexture.pixelInset = new Rect(Screen.width * 0.2f, Screen.height * 0.13f, Screen.width * 0.08f, Screen.height * 0.08f);

            // Mathf.Lerp clamps t to 1, so at 50 fps or slower steering snaps to 0. At 60 fps t is
            // about 0.83, leaving about 17% of the old value.
            steerInput = Mathf.Lerp(steerInput, 0, Time.deltaTime * 50);
            // Throttle lasts only while a touch is on the up or down pad, wherever the finger lifts.
            motorInput = 0;


            for (int i = 0; i < Input.touchCount; i++)
            {

                if (Input.GetTouch(i).phase != TouchPhase.Ended)
                {

                    if (UPTexture.HitTest(Input.GetTouch(i).position))
                    {
                        // Because motorInput was zeroed above, the first hit lerps from 0, giving
                        // about 0.83 at 60 fps. If both pads are held, the later touch in the loop
                        // starts from the earlier touch's result.
                        motorInput = Mathf.Lerp(motorInput * speed, 1.0f, Time.deltaTime * 50);

                    }

                }

                // A touch ending over the up or down pad zeroes throttle at once. Steering needs
                // no release branch because of the decay above.
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {

                    if (UPTexture.HitTest(Input.GetTouch(i).position))
                    {


                        motorInput = 0;

                    }

                }

                if (Input.GetTouch(i).phase != TouchPhase.Ended)
                {

                    if (DownTexture.HitTest(Input.GetTouch(i).position))
                    {

                        motorInput = Mathf.Lerp(motorInput * speed, -1.0f, Time.deltaTime * 50);

                    }

                }

                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {

                    if (DownTexture.HitTest(Input.GetTouch(i).position))
                    {


                        motorInput = 0;

                    }

                }

                if (Input.GetTouch(i).phase != TouchPhase.Ended)
                {

                    if (RightTexture.HitTest(Input.GetTouch(i).position))
                    {

                        // This starts from the already decayed steerInput scaled by the inherited
                        // speed.
                        steerInput = Mathf.Lerp(steerInput * speed, 1.0f, Time.deltaTime * 50);

                    }

                }

                if (Input.GetTouch(i).phase != TouchPhase.Ended)
                {

                    if (LeftTexture.HitTest(Input.GetTouch(i).position))
                    {

                        steerInput = Mathf.Lerp(steerInput * speed, -1.0f, Time.deltaTime * 50);

                    }

                }



            }

        }

        // UserInput only acts in the Windows editor and sets the axis fields, not motorInput or
        // steerInput.
        UserInput();



        // Runs whatever the pref and touch phase. Each frame a touch is on the button moves the
        // reset on, so drift holds while touched and clears about 0.3 s after the last hit.
        for (int i = 0; i < Input.touchCount; i++)
        {

            if (shootTexture.HitTest(Input.GetTouch(i).position))
            {

                drift = true;
                CancelInvoke("Drift_False");
                // Cancelling first keeps a single pending reset.
                Invoke("Drift_False", 0.3f);

            }


        }





    }

    void OnGUI()
    {

        if (PlayerPrefs.GetInt("EnterVehicle") == 1)
        {

            // These empty-bodied buttons draw the pad art. GUI y runs from the top, so the up
            // pad's inset top at 0.24+0.08=0.32 from the bottom becomes 0.68 here.
            if (GUI.Button(new Rect(Screen.width * 0.11f, Screen.height * 0.68f, Screen.width * 0.08f, Screen.height * 0.08f), string.Empty, myskin.customStyles[3]))
            {

            }
            if (GUI.Button(new Rect(Screen.width * 0.11f, Screen.height * 0.9f, Screen.width * 0.08f, Screen.height * 0.08f), string.Empty, myskin.customStyles[4]))
            {

            }
            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.79f, Screen.width * 0.08f, Screen.height * 0.08f), string.Empty, myskin.customStyles[6]))
            {

            }
            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.79f, Screen.width * 0.08f, Screen.height * 0.08f), string.Empty, myskin.customStyles[5]))
            {

            }

            // This is the exit button. Clearing the pref stops touch handling in Update and
            // drawing here from the next check on.
            if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.72f, Screen.width * 0.08f, Screen.height * 0.08f), string.Empty, myskin.customStyles[2]))
            {

                use = false;
                car.ExitVehicle();

                PlayerPrefs.SetInt("EnterVehicle", 0);

            }

            if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.88f, Screen.width * 0.08f, Screen.height * 0.08f), string.Empty, myskin.customStyles[3]))
            {

            }

        }

    }

    void UserInput()
    {



        // In the editor, drift follows Jump here, but the shoot-pad loop in Update runs afterwards
        // and can still set it true.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {


            horAxis = Input.GetAxis("Horizontal");
            verAxis = Input.GetAxis("Vertical");

            horAxisAsBool = Input.GetButton("Horizontal");
            verAxisAsBool = Input.GetButton("Vertical");

            drift = Input.GetButton("Jump");
            // GetButtonDown is true only on the frame of the press, so ExitVehicle runs once per
            // press.
            use = Input.GetButtonDown("Use");

            if (use)
            {
                car.ExitVehicle();

            }

        }

    }
    /// <summary>
    /// This releases the sound added in Initialize, then removes this component.
    /// </summary>
    public override void Destroy()
    {

        carData.sound.Destroy();
        Destroy(this);
    }
    /// <summary>
    /// This is called by name through Invoke, so renaming it stops drift from resetting.
    /// </summary>
    void Drift_False()
    {
        drift = false;
    }
}
