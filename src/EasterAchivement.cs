/*
 * After this object first becomes visible to a camera, watches the player's distance and unlocks
 * an achievement the first time they come within 4 units.
 */
using UnityEngine;

public class EasterAchivement : MonoBehaviour
{
    bool seen;
    bool achive;
    Transform player;

    private void OnBecameVisible() {
        if(!seen){
            seen = true;
            player = GameObject.FindWithTag("Player").transform;
        }
    }

    private void Update() {
        if(seen && !achive){
            if(Vector3.Distance(this.transform.position, player.position) < 4.0f){
                achive = true;
                Achievement.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER", Social.localUser.authenticated);
            }
        }
    }
}
