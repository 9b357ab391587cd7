/*
 * Controls the player each frame from the CnControls axes and the Jump button while the game is in
 * progress and not over. Input is mapped to the camera's right and up directions, flattened onto
 * the ground and capped at length one. The player then turns toward it smoothly and keeps drifting
 * by inertia after input stops. Trigger and collision callbacks track the nearby pole, the carried
 * deer and a touched carriage. Update uses these to place or take poles, prompt the carriage, or
 * call AllTogether.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Movement : MonoBehaviour {

    public float speed;
    public float minimumSpeed;
    public float multSpeed;

    [HideInInspector]
    public bool isMoving;

    [HideInInspector]
    public GameObject deer;

    public bool pickupPolesOnCollision;

    [HideInInspector]
    public GameObject nearPole;
    /// <summary>
    /// The pole just placed under the player. Auto pickup skips it until the player leaves its
    /// trigger.
    /// </summary>
    private GameObject lastPole;

    [HideInInspector]
    public float timestampAction;
    public float timeBetweenActions;

    private Rigidbody rigidbodyComponent;
    private Animator animatorComponent;

    private GameObject carriage;
    /// <summary>
    /// Time of the latest carriage contact. Update waits one second after it before calling
    /// AllTogether.
    /// </summary>
    private float timestampTouchCarriage;

    //инерция движения
    public float inertia;
    private Vector3 prevDirection;

    //задержка перед началом движения после отпускания клавиш
    public float movementDelay;
    private float timestampMovement;

    private Vector3 rotation;
    private Vector3 prevRotation;
    //Скорость поворота
    public float rotationSpeed;

    //звуки
    private AudioSource audioComponent;

    void Start() {
        animatorComponent = GetComponent<Animator>();
        rigidbodyComponent = GetComponent<Rigidbody>();

        audioComponent = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider coll) {
        if (pickupPolesOnCollision && coll.gameObject.tag == "Pole" && coll.gameObject != lastPole) {
            nearPole = coll.gameObject;
            TakePole();
        }

        if (coll.gameObject.tag == "Tracker") {
            GameController.instance.CreateTracker();

            Audio.instance.PickupTracker();
            Achievement.unlockAchievement("ACHIEVEMENT_ID_TRACKER", Social.localUser.authenticated);
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so every index in steps can be
    /// chosen. Each step also adds one to the run achievement.
    /// </summary>
    private void Step() {
        if(audioComponent != null) {
            audioComponent.clip = Audio.instance.steps[Random.Range(0, Audio.instance.steps.Length)];
            audioComponent.volume = Audio.instance.volumeSounds;
            audioComponent.Play();
        }

        Achievement.incrementAchivement("ACHIEVEMENT_ID_RUN", Social.localUser.authenticated);
    }

    private void OnTriggerStay(Collider coll) {
        if (!pickupPolesOnCollision && coll.gameObject.tag == "Pole") {
            nearPole = coll.gameObject;
        }
    }

    void OnTriggerExit(Collider coll) {
        if(coll.gameObject.tag == "Pole") {
            nearPole = null;
        }
        if(pickupPolesOnCollision && coll.gameObject.tag == "Pole" && coll.gameObject == lastPole) {
            lastPole = null;
        }
    }

    void OnCollisionEnter(Collision coll) {
        if (coll.gameObject.tag == "Deer" && deer == null) {
            GameController.instance.FoundDeer();
            deer = coll.gameObject;

            Audio.instance.PickUpDeer();
            Achievement.unlockAchievement("ACHIEVEMENT_ID_DEER", Social.localUser.authenticated);
        }
        else if (coll.gameObject.tag == "Carriage") {
            carriage = coll.gameObject;
            timestampTouchCarriage = Time.time;
        }
    }

    void OnCollisionExit(Collision coll) {
        if (coll.gameObject.tag == "Carriage") {
            carriage = null;
        }
    }

    private void PlacePole() {
        Audio.instance.PoleOn();

        // The new pole appears at the player's position, overlapping them. Storing it as lastPole
        // stops the trigger it enters straight away from taking it back.
        lastPole = PoolForPoles.instance.Instantiate(gameObject.transform.position, Quaternion.identity);
        GameController.instance.placedPoles.Add(lastPole);

        GameController.instance.PlacePole();
    }

    private void TakePole() {
        Audio.instance.PoleOff();

        GameController.instance.placedPoles.Remove(nearPole);
        GameController.instance.TakePole();

        PoolForPoles.instance.Destroy(nearPole);
        // A pole given back sends no OnTriggerExit, so it is no longer near.
        nearPole = null;
    }

    public void StartDay() {
        GameController.instance.StartDay();
    }

    void Update() {
        Vector3 horizontalMove = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));

        if (!GameController.instance.gameOver && GameController.instance.gameInProgress) {

            Vector3 move = Vector3.zero;

            float absX = Mathf.Abs(horizontalMove.x);
            float absY = Mathf.Abs(horizontalMove.z);

            // The dominant axis is raised to minimumSpeed when it is smaller, keeping its sign.
            // With minimumSpeed 0.5, an x of -0.2 becomes -0.5. The weaker axis is left unchanged.
            if (absX > absY) {
                if (absX != 0 && absX < minimumSpeed) {
                    horizontalMove.x = horizontalMove.x / absX * minimumSpeed;
                }
            }
            else {
                if (absY != 0 && absY < minimumSpeed) {
                    horizontalMove.z = horizontalMove.z / absY * minimumSpeed;
                }
            }

            // While there is no input the timestamp keeps moving forward, so motion starts only
            // once input has lasted longer than movementDelay.
            if (horizontalMove == Vector3.zero) {
                timestampMovement = Time.time;
            }

            if (horizontalMove.x != 0 && Time.time > timestampMovement + movementDelay) {
                move += Camera.main.transform.right * horizontalMove.x; 
            }
            if (horizontalMove.z != 0 && Time.time > timestampMovement + movementDelay) {
                move += Camera.main.transform.up * horizontalMove.z;
            }

            move.y = 0;

            // The vector is normalized only when longer than one. A diagonal (1, 0, 1) of length
            // about 1.41 becomes about (0.71, 0, 0.71), while gentle input keeps its smaller
            // length.
            if (move.magnitude > 1) {
                move = new Vector3(move.x / move.magnitude, 0, move.z / move.magnitude);
            }

            if (move != Vector3.zero) {
                isMoving = true;

                //поворот
                rotation = Vector3.Lerp(prevRotation, move, Time.deltaTime * rotationSpeed);
                prevRotation = rotation;
                transform.rotation = Quaternion.LookRotation(rotation);

                prevDirection = move;
            }
            else {
                isMoving = false;

                //инерция, движение по расчитанному направлению, пока не остановится
                prevDirection = prevDirection - (prevDirection * inertia);
                move = prevDirection;
            }
            float spd = speed;
            if (GameController.instance.cDayTime < GameController.instance.increaseSpeedTime) {
                spd *= multSpeed;
            }
            transform.Translate(move * Time.deltaTime * spd, Space.World);

            if (carriage != null && deer != null && Time.time > timestampTouchCarriage + 1f) {
                GameController.instance.AllTogether();
            }

            bool act = CnControls.CnInputManager.GetButton("Jump");
            if (act && Time.time > timestampAction + timeBetweenActions) {
                timestampAction = Time.time;

                // In manual mode, with a pole in reach, the action takes that pole. Otherwise it
                // places a pole if any are left and no carriage is touched. A carriage touched
                // without a deer triggers its deerNeeded animation.
                if (!pickupPolesOnCollision && nearPole != null) {
                    TakePole();
                }
                else if (GameController.instance.poleCount > 0 && carriage == null) {
                    PlacePole();
                }

                if (carriage != null && deer == null) {
                    carriage.GetComponent<Animator>().SetTrigger("deerNeeded");
                }
            }
        }
        else {
            isMoving = false;
        }

        // Velocity is cleared every frame, even outside play, so physics pushes never add to the
        // Translate motion.
        rigidbodyComponent.velocity = Vector3.zero;
        animatorComponent.SetBool("IsMoving", isMoving);
    }
}
