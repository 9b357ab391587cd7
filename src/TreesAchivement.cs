/*
 * Increments the trees achievement the first time this object becomes visible, once per object.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class TreesAchivement : MonoBehaviour {

    private bool seen;

    private void OnBecameVisible() {
        if (!seen) {
            Achievement.incrementAchivement("ACHIEVEMENT_ID_TREES", Social.localUser.authenticated);
            seen = true;
        }
    }
}
