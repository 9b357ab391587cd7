using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the poles that were taken back and hands them out again before making new ones.
/// </summary>
public class PoolForPoles : MonoBehaviour {

    public GameObject polePrefab;

    private Stack<GameObject> poles = new Stack<GameObject>();

    public static PoolForPoles instance = null;

    void Awake() {
        instance = this;
    }

    public GameObject Instantiate(Vector3 position, Quaternion rotation) {
        GameObject pole;
        if (poles.Count > 0) {
            pole = poles.Pop();
            pole.transform.position = position;
            pole.transform.rotation = rotation;
        }
        else {
            pole = Object.Instantiate(polePrefab, position, rotation);
        }
        pole.SetActive(true);
        return pole;
    }

    public void Destroy(GameObject pole) {
        pole.SetActive(false);
        poles.Push(pole);
    }
}
