using UnityEngine;

/// <summary>
/// The level's on-screen interface: makes room for the top banner and shows that an ad loads.
/// </summary>
public class Interface : MonoBehaviour {

    public Transform panel;
    public float bannerHeight;

    public GameObject loading;

    public static Interface instance = null;

    void Awake() {
        instance = this;
    }

    public void MoveItDown() {
        panel.localPosition -= new Vector3(0, bannerHeight, 0);
    }

    public void Loading(bool state) {
        loading.SetActive(state);
    }
}
