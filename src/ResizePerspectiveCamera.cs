using UnityEngine;

/// <summary>
/// Doubles the field of view in portrait so that the scene keeps roughly the landscape width.
/// </summary>
public class ResizePerspectiveCamera : MonoBehaviour {

    /// <summary>
    /// true means portrait. It starts false, which matches the landscape FOV read in Awake.
    /// </summary>
    private bool currentOrientation;

    private float fov;

    private Camera cameraComponent;

    void Awake() {
        cameraComponent = GetComponent<Camera>();
        fov = cameraComponent.fieldOfView;
    }

    void Landscape() {
        cameraComponent.fieldOfView = fov;
        currentOrientation = false;
    }

    void Portrait() {
        cameraComponent.fieldOfView = fov * 2;
        currentOrientation = true;
    }

    void Update() {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
            if (currentOrientation) {
                Landscape();
            }
        }
        else {
            if (!currentOrientation) {

                Portrait();
            }
        }
    }
}
