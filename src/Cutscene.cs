/*
 * Walks this object through wayPoints in order, pausing when it reaches index delayBeforePoint,
 * then sets the cutscene flag on the cutsceneTiming animator. Movement begins only after Initiate,
 * which StartDay also calls. StartCutscene and FinishCutscene toggle the game controller's
 * gameInProgress flag. Deer2 reuses MoveToPoint for the same waypoint walking.
 */
using UnityEngine;

public class Cutscene : MonoBehaviour
{
    public GameObject[] wayPoints;
    public Animator cutsceneTiming;
    public float speed;
    public float rotationSpeed;
    bool initiated;
    int state;
    public int delayBeforePoint;
    public float delay;

    GameObject fox;
    Animator anim;
    
    AudioSource audioComponent;

    // Start is called before the first frame update
    void Start()
    {
        fox = this.gameObject;
        anim = fox.GetComponent<Animator>();

        audioComponent = fox.GetComponent<AudioSource>();
    }

    public void StartCutscene(){
        if(GameController.instance != null){
            GameController.instance.gameInProgress = false;
        }
    }

    public void FinishCutscene(){
        if(GameController.instance != null){
            GameController.instance.gameInProgress = true;
        }
    }

    void StartDay(){
        Initiate();
        Audio.instance.MenuTheme();
    }

    void Step(){
        if(audioComponent != null){
            // Picks a random footstep clip, since the integer Random.Range excludes its upper
            // bound.
            audioComponent.clip = Audio.instance.steps[Random.Range(0, Audio.instance.steps.Length)];
            audioComponent.volume = Audio.instance.volumeSounds;
            audioComponent.Play();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if(initiated){
            // The delay is used up in place, so the pause happens once. For example,
            // delayBeforePoint 2 waits after waypoints 0 and 1 are reached, before heading to
            // wayPoints[2].
            if(state == delayBeforePoint && delay > 0){
                anim.SetBool("IsMoving", false);
                delay -= Time.deltaTime;
            }else{
                anim.SetBool("IsMoving", true);
                if(state < wayPoints.Length){
                    state += MoveToPoint(this.gameObject, wayPoints[state], speed);
                }else{
                    initiated = false;
                    anim.SetBool("IsMoving", false);
                    cutsceneTiming.SetBool("cutscene", true);
                }
            }
        }
    }

    public void Initiate(){
        initiated = true;
    }

    /// <summary>
    /// Moves player toward point by at most speed*deltaTime and turns it partway toward the level
    /// direction to the point. It returns 1 once within 0.1 units, so callers can add the result to
    /// their waypoint index.
    /// </summary>
    public static int MoveToPoint(GameObject player, GameObject point, float speed){
        player.transform.position = Vector3.MoveTowards(player.transform.position, point.transform.position, speed*Time.deltaTime);

        Vector3 wayPointDir = point.transform.position - player.transform.position;
        wayPointDir.y = 0;
        Vector3 forwardDir = player.transform.rotation * Vector3.forward;

        Vector3 direction = Vector3.Lerp(forwardDir, wayPointDir, Time.deltaTime*3);

        player.transform.rotation = Quaternion.LookRotation(direction);

        if(Vector3.Distance(player.transform.position, point.transform.position) < 0.1f){
            return 1;
        }
        return 0;
    }
}
