using UnityEngine;
using DG.Tweening;

public class StateSaver {
   Vector3 startPos;
   Vector3 startEulerAngle;
    Vector3 startScale;

    // Save the startstate of the Dragging Gameobject.
    public void SaveState(Transform hitObject) {
        // Only localPosition is recorded. Rotation and scale stay at their defaults.
        startPos = hitObject.localPosition;
    }
    // Return the saved Startstate of the Dragging Gameobject.
    public void RevertState(Transform draggingObject) {
        draggingObject.localPosition = startPos;
    }
    /// Just for debuginfos;
    public void DebugValues() {
        Debug.Log(startPos + " " + startEulerAngle + " " + startScale);
    }
}
