/*
 * Controls a deer that, during play, wanders between random points around its start position and,
 * after touching the player, follows them instead. Each wander leg waits timeBetweenWalking
 * seconds from when its point was chosen. Points within wanderRadius of carriagePos are rejected.
 * Heading is smoothed by lerping from the previous look vector toward the movement direction.
 * Rigidbody velocity is cleared every frame, and the animator's IsMoving flag mirrors whether the
 * deer moved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Deer : MonoBehaviour
{
    Animator animatorComponent;
    public float speed;
    public float wanderRadius;
    public float timeBetweenWalking;
    private float timestampWalking;
    Vector3 startPosition;
    Vector3[] points;
    Vector3 currentPoint;
    bool isMoving;
    private Vector3 rotation;
    private Vector3 prevRotation;
    public float rotationSpeed;
    public float inertia;
    private Vector3 prevDirection;
    public Vector3 carriagePos;
    Rigidbody rigidbodyComponent;
    bool free = true;
    Transform player;
    AudioSource audioComponent;

    // Start is called before the first frame update
    void Start()
    {
        animatorComponent = GetComponent<Animator>();
        startPosition = transform.position;
        timestampWalking = Time.time;
        rigidbodyComponent = GetComponent<Rigidbody>();
        audioComponent = GetComponent<AudioSource>();
    }

    private void OnCollisionEnter(Collision coll) {
        if(coll.gameObject.tag == "Player"){
            // In this class free only goes from true to false, so from here on the deer keeps
            // following this player.
            free = false;
            animatorComponent.SetTrigger("Jump");
            player = coll.gameObject.transform;
        }
    }

    void Step(){
        audioComponent.clip = Audio.instance.steps[Random.Range(0, Audio.instance.steps.Length)];
        audioComponent.volume = Audio.instance.volumeSounds;
        audioComponent.Play();
    }

    Vector3 GeneratePoint(){
        Vector3 rand;

        // Samples the square around startPosition at y 0 and retries while the sample lies within
        // wanderRadius of carriagePos. If that zone covers the whole square, the loop keeps
        // retrying.
        do{
            float x = startPosition.x;
            float z = startPosition.z;
            rand = new Vector3(Random.Range(x - wanderRadius, x + wanderRadius), 0, Random.Range(z - wanderRadius, z + wanderRadius));
        }while(Vector3.Distance(rand, carriagePos) < wanderRadius);

        return rand;
    }


    // Update is called once per frame
    void Update()
    {
        if(!GameController.instance.gameOver && GameController.instance.gameInProgress){
            if(free){
                // currentPoint starts at Vector3.zero, which counts as no target, so the first
                // update generates a point.
                if(Vector3.Distance(currentPoint, transform.position) > 0.1f && currentPoint != Vector3.zero){
                    
                    // After a new point is picked, the deer stands idle until timeBetweenWalking
                    // seconds have passed.
                    if(Time.time > timeBetweenWalking + timestampWalking){
                        transform.position = Vector3.MoveTowards(transform.position, currentPoint, Time.deltaTime*speed);
                        
                        Vector3 direction = currentPoint - transform.position;

                        rotation = Vector3.Lerp(prevRotation, direction, Time.deltaTime * rotationSpeed);
                        prevRotation = rotation;
                        transform.rotation = Quaternion.LookRotation(rotation);
                        isMoving = true;
                    }else{
                        isMoving = false;
                    }

                }else{
                    currentPoint = GeneratePoint();
                    timestampWalking = Time.time;
                }
            }else{
                // Chases the player until within 1.5 units. Inside that distance it stops
                // animating but keeps sliding along its last chase direction, which shrinks by the
                // inertia fraction each frame; inertia 0.1, for example, keeps 90% per frame.
                if(Vector3.Distance(transform.position, player.position) > 1.5f){
                    transform.position = Vector3.MoveTowards(transform.position, player.position, Time.deltaTime*speed);
                    
                    Vector3 direction = (player.position - transform.position);
                    prevDirection = direction;
                    rotation = Vector3.Lerp(prevRotation, direction, Time.deltaTime * rotationSpeed);
                    prevRotation = rotation;
                    transform.rotation = Quaternion.LookRotation(rotation);
                    isMoving = true;
                }else{
                    isMoving = false;

                    prevDirection = prevDirection - prevDirection*inertia;
                    transform.Translate(prevDirection*Time.deltaTime*speed);
                }
            }


        }else{
            isMoving = false;
        }
        rigidbodyComponent.velocity = Vector3.zero;
        animatorComponent.SetBool("IsMoving", isMoving);
    }
}
