// Stand-in for the on-screen joystick asset: the host sets the stick's axes and the action
// button as a touch would, and the game reads what was last set.
using System.Collections.Generic;

namespace CnControls {

    public static class CnInputManager {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    }
}
