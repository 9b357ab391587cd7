/*
 * Its parameterless Destroy method removes the object this component is attached to.
 */
using UnityEngine;

public class StartText : MonoBehaviour {

	void Destroy () {
        Destroy(gameObject);
	}
}
