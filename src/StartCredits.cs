/*
 * Shows the credits object when Credits is called.
 */
using UnityEngine;

public class StartCredits : MonoBehaviour
{
    public GameObject credits;

    public void Credits(){
        credits.SetActive(true);
    }
}
