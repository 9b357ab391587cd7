/*
 * Doubles the camera's field of view in any non-landscape orientation and restores the value read
 * in Awake when the screen turns landscape. isPortrait makes each switch happen only once.
 */
using UnityEngine;

public class ResizePerspectiveCamera : MonoBehaviour {

    /// <summary>
    /// Starts false, which matches the landscape FOV read in Awake.
    /// </summary>
    private bool isPortrait;

    private float fov;

    private Camera cameraComponent;

    void Awake() {
        cameraComponent = GetComponent<Camera>();
        fov = cameraComponent.fieldOfView;
    }

    void Landscape() {
        cameraComponent.fieldOfView = fov;
        isPortrait = false;
    }

    void Portrait() {
        // For example, a 60 degree view becomes 120 in portrait.
        cameraComponent.fieldOfView = fov * 2;
        isPortrait = true;
    }

    void Update() {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
            if (isPortrait) {
                Landscape();
            }
        }
        else {
            if (!isPortrait) {

                Portrait();
            }
        }
    }
}
