/*
 * Keeps this object at the player's position plus an offset. While a game is in progress, it also
 * spins the object about its local forward axis. The spin speed eases toward a target whose sign a
 * coroutine flips at random intervals. The offset stays zero until MoveToPlayer runs, which
 * LateUpdate triggers once the ad banner reports loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject player;
    public float speed;
    private float currentSpeed;
    public float acceleration;
    public Vector2 changeDirectionRange;
    private Vector3 offset = Vector3.zero;
    private bool moved;

    void Start()
    {
        StartCoroutine(ChangeRotation());
    }

    public void ChangePlayer(GameObject player){
        this.player = player;
    }

    IEnumerator ChangeRotation(){
        while(true){
            speed = -speed;
            float seconds = Random.Range(changeDirectionRange.x, changeDirectionRange.y);
            yield return new WaitForSeconds(seconds);
        }
    }

    public void MoveToPlayer(){
        // The offset is captured once from the current rotation, so later spinning does not change
        // it.
        offset = (transform.rotation * Vector3.back)*1.2f;
        moved = true;
    }

    private void LateUpdate() {
        if(GameController.instance != null){
            if(GameController.instance.gameInProgress){
                // There is no clamp, so once currentSpeed reaches speed it alternates by one
                // acceleration step around it each frame.
                if(currentSpeed < speed){
                    currentSpeed += acceleration;
                }
                else{ 
                    currentSpeed -= acceleration;
                }
                transform.Rotate(Vector3.forward * Time.deltaTime*currentSpeed);
            }
        }
        
        if(!moved){
            if(Ads.instance != null){
                if(Ads.instance.bannerLoaded){
                    MoveToPlayer();
                }
            }
        }
        
        if(player != null){
            transform.position = player.transform.position + offset;
        }
    }

}
