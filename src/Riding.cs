/*
 * Moves its object along negative x at speed every frame while the game runs unpaused, or always
 * when there is no GameController. On start it unlocks the riding achievement if a GameController
 * exists.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class Riding : MonoBehaviour {

    public float speed;

    [HideInInspector]
    public bool isMoving;

	// Use this for initialization
	void Start () {
		if(GameController.instance != null) {
            Achievement.unlockAchievement("ACHIEVEMENT_ID_RIDING", Social.localUser.authenticated);
        }
	}

	void Update () {
        if(GameController.instance == null || (!GameController.instance.gameOver && GameController.instance.gameInProgress && !GameController.instance.pause)) {

            Vector3 horizontalMove = new Vector3(-1, 0, 0);

            transform.Translate(horizontalMove * Time.deltaTime * speed, Space.World);
        }
	}
}
