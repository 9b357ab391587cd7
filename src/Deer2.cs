/*
 * Walks this object through wayPoints from Start onward using Cutscene.MoveToPoint, pausing for
 * delay seconds once delayBeforePoint waypoints are reached, and drives the IsMoving animator
 * flag. Unlike Cutscene, it starts on its own and sets nothing when done.
 */
using UnityEngine;

public class Deer2 : MonoBehaviour
{
    AudioSource audioComponent;
    public GameObject[] wayPoints;
    public float speed;
    public int delayBeforePoint;
    public float delay;
    bool initiated;
    int state;
    Animator anim;

    private void Start() {
        audioComponent = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        initiated = true;
    }
    void Step(){
        audioComponent.clip = Audio.instance.steps[Random.Range(0, Audio.instance.steps.Length)];
        audioComponent.volume = Audio.instance.volumeSounds;
        audioComponent.Play();
    }

    private void Update() {
        if(initiated){
            if(state == delayBeforePoint && delay > 0){
                anim.SetBool("IsMoving", false);
                delay -= Time.deltaTime;
            }else{
                anim.SetBool("IsMoving", true);
                if(state < wayPoints.Length){
                    // MoveToPoint returns 1 on arrival, which advances to the next waypoint.
                    state += Cutscene.MoveToPoint(this.gameObject, wayPoints[state], speed);
                }else{
                    initiated = false;
                    anim.SetBool("IsMoving", false);
                }
            }
        }
    }
}
