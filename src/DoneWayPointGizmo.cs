/*
 * Draws an editor icon named gizmoName plus ".png" at this object's position.
 */
using UnityEngine;

public class DoneWayPointGizmo : MonoBehaviour
{
    public string gizmoName = "wayPoint";

    private void OnDrawGizmos()
    {
        Gizmos.DrawIcon(base.transform.position, this.gizmoName + ".png", false);
    }
}
