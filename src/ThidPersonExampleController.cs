/*
 * Moves a CharacterController car from virtual joystick axes and plays its turning and engine
 * effects. FixedUpdate turns the car to face the stick direction relative to the camera, and it
 * shows tire trails, dust and the brake sound while the heading changes. Update fades the engine
 * sound in when the left mouse button is pressed and out when it is released. Both depend on
 * GlobalConstant flags, and movement also stops once the game is over. The Move coroutines roll
 * objects by 90 degrees around pivot objects and then set input back to true.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private AudioSource BrakeSound;
    public GameObject player;
    public GameObject center;
    public GameObject right;
    public GameObject left;
    public GameObject up;
    public GameObject down;
    private Transform _mainCameraTransform;

    private Transform _transform;
    private CharacterController _characterController;
    Vector3 direction;
    Vector3 moveDirection;
    public int step = 9;
    public float speed = .01f;
    bool input = true;
    public enum Controll
    {
        PC,
        Mobile
    }
    public Controll controll;
    public float MovementSpeed = 10.0f;
    public TrailRenderer Tire1;
    public TrailRenderer Tire2;
    public ParticleSystem Dust1;
    public ParticleSystem Dust2;
    private Vector3 oldEulerAngles;
    public AudioSource CarEngineSound;
    public static ThidPersonExampleController Instance;
    void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        // Camera.main, Dust1 and Dust2 must exist when the component is enabled, or these lines
        // throw.
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
        // This same AudioSource is switched on and off by mouse clicks in Update and played or
        // stopped by turning in FixedUpdate.
        BrakeSound = GetComponent<AudioSource>();
        Dust1.Stop();
        Dust2.Stop();
    }

    void Start()
    {
        oldEulerAngles = transform.rotation.eulerAngles;
    }

    void Update()
    {
        if (GlobalConstant.isGameStarted)
        {
            if (Input.GetMouseButtonDown(0))
            {
                BrakeSound.enabled = true;
                CarEngineSound.Play();

                // Each click stops the fade that is running so two fades never write the volume in
                // the same frame. It also stops any Move coroutine on this component.
                StopAllCoroutines();
                StartCoroutine(EngineSound(false));
            }

            if (Input.GetMouseButtonUp(0))
            {
                BrakeSound.enabled = false;
                StopAllCoroutines();
                StartCoroutine(EngineSound(true));
            }
        }
    }
    /// <summary>
    /// The volume moves between 0 and 0.05 over about 34 frames, with i = 0, 0.03, … 0.99. A start
    /// of true fades it out and false fades it in.
    /// </summary>
    IEnumerator EngineSound(bool start)
    {
        if (start)
        {
            float i = 0;
            while (i <= 1)
            {
                CarEngineSound.volume = Mathf.Lerp(.05f, 0, i);
                yield return null;
                i += .03f;
            }
        }
        else if (!start)
        {
            float i = 0;
            while (i <= 1)
            {
                CarEngineSound.volume = Mathf.Lerp(0f, .05f, i);
                yield return null;
                i += .03f;
            }
        }
    }
    #region OLD
    public void FixedUpdate()
    {
        if (controll == Controll.Mobile && GlobalConstant.isGameStarted && !GlobalConstant.isGameOver)
        {
            direction = new Vector3((CFInput.GetAxis("Horizontal")), (CFInput.GetAxis("Vertical")));
            moveDirection = Vector3.zero;
            // The dead zone: a stick magnitude under about 0.032 leaves moveDirection zero, so the
            // heading is kept and only gravity moves the car.
            if (direction.sqrMagnitude > 0.001f)
            {
                // The vertical axis goes into y, which is the camera's up. Flattening y and
                // normalizing then turns a tilted camera's "up" into ground-level forward.
                moveDirection = _mainCameraTransform.TransformDirection(direction);
                moveDirection.y = 0;
                moveDirection.Normalize();

                // Setting forward snaps the rotation at once, with no smoothing.
                _transform.forward = moveDirection;

                //Turning
                if (oldEulerAngles.normalized != moveDirection)
                {
                    Tire1.enabled = true;
                    Tire2.enabled = true;
                    Tire1.time = 3;
                    Tire2.time = 3;

                    Dust1.Play();
                    Dust2.Play();
                    if (!BrakeSound.isPlaying)
                    {
                        BrakeSound.Play();
                    }
                }
                else
                {
                    // A trail time of zero clears the skid marks at once.
                    Tire1.time = 0;
                    Tire2.time = 0;

                    Dust1.Stop();
                    Dust2.Stop();
                    GetComponent<AudioSource>().Stop();
                }
                oldEulerAngles = moveDirection;

            }
            // Gravity is added after flattening and is also scaled by MovementSpeed. For example,
            // forward (0,0,1), deltaTime 0.02 and speed 10 move the car by (0, -1.962, 0.2).
            moveDirection += Physics.gravity;
            _characterController.Move(moveDirection * (Time.deltaTime * MovementSpeed));
        }
    }
    IEnumerator MoveUp()
    {
        // 90 / step is integer division. A step of 9 gives 10 turns of 9 degrees, and 7 gives 12
        // turns, which is only 84 degrees. A step of 0 throws.
        for (int i = 0; i < 90 / step; i++)
        {
            transform.RotateAround(up.transform.position, Vector3.right, step);
            yield return new WaitForSeconds(speed);
        }
        // After the roll, the center marker follows the player and input is released again.
        center.transform.position = player.transform.position;
        input = true;
    }
    

    IEnumerator MoveDown()
    {
        for (int i = 0; i < 90 / step; i++)
        {
            player.transform.RotateAround(down.transform.position, Vector3.left, step);
            yield return new WaitForSeconds(speed);
        }
        center.transform.position = player.transform.position;
        input = true;
    }


    IEnumerator MoveLeft()
    {

        for (int i = 0; i < 90 / step; i++)
        {
            Debug.Log("Left");
            player.transform.RotateAround(left.transform.position, Vector3.forward, step);
            yield return new WaitForSeconds(speed);
        }
        center.transform.position = player.transform.position;
        input = true;
    }

    

    IEnumerator MoveRight()
    {
        for (int i = 0; i < 90 / step; i++)
        {
            Debug.Log("Right");
            player.transform.RotateAround(right.transform.position, Vector3.back, step);
            yield return new WaitForSeconds(speed);
        }
        center.transform.position = player.transform.position;
        input = true;
    }
    #endregion
}
