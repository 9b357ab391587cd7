/*
 * Sets the animator's Intensity to the inverse of the player-to-deer distance while they are
 * closer than minimumDistance and GameController reports alone. Otherwise Intensity is 0. For
 * example, a distance of 4 gives 0.25.
 */
using UnityEngine;

public class Tracker : MonoBehaviour {

    public GameObject player;
    public GameObject deer;

    private Animator animatorComponent;

    public float minimumDistance;

    private Movement playerScript;

	// Use this for initialization
	void Start () {
        animatorComponent = GetComponent<Animator>();
    }

    public void SetObjects(GameObject player, GameObject deer) {
        this.player = player;
        this.deer = deer;
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing changes until SetObjects or the inspector supplies both objects.
        if(player != null && deer != null) {
            if (Vector3.Distance(player.transform.position, deer.transform.position) < minimumDistance 
                && GameController.instance.alone) {

                animatorComponent.SetFloat("Intensity", 1 / Vector3.Distance(player.transform.position, deer.transform.position));

            }
            else {
                animatorComponent.SetFloat("Intensity", 0);
            }
        }
	}
}
