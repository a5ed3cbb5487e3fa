// Stand-in for the Invector third-person controller's camera (TPCamera): a plain component that
// keeps the sensitivity, the orbit input and the named camera state the scripts read and set.
using UnityEngine;

public class TPCamera : MonoBehaviour
{
    public float xMouseSensitivity = 3f;
    public float yMouseSensitivity = 3f;
    public float mouseX;
    public float mouseY;
    public TPCameraState currentState = new TPCameraState("Default");

    /// <summary>
    /// Switches to the named camera state at once; smooth is accepted and ignored.
    /// </summary>
    public void ChangeState(string name, bool smooth)
    {
        currentState = new TPCameraState(name);
    }
}
