using UnityEngine;

/// <summary>
/// Whether the player bought the item that removes ads. There is no store here, so it stays
/// unpaid.
/// </summary>
public class Purchaser : MonoBehaviour {

    [HideInInspector]
    public bool itemBought;

    public static Purchaser instance = null;

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        else {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }
}
