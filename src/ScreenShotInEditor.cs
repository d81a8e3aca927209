/*
 * Holds only an inspector-editable key, Space by default, with no behavior of its own.
 */
using UnityEngine;

public class ScreenShotInEditor : MonoBehaviour {

    public KeyCode keycodeToCapture =KeyCode.Space;
}
