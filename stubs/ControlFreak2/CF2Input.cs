// Replacement of the Control Freak 2 touch-input asset, written from its callers here: each call is handed
// on to the engine's Input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
        public static float GetAxisRaw(string axisName) { return Input.GetAxisRaw(axisName); }
        public static bool GetButton(string buttonName) { return Input.GetButton(buttonName); }
        public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
        public static bool GetKeyDown(KeyCode keyCode) { return Input.GetKeyDown(keyCode); }
        public static bool GetKeyUp(KeyCode keyCode) { return Input.GetKeyUp(keyCode); }
    }
}
