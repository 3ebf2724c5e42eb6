/*
 * Draws the waypoint icon at this object's position in the Scene view.
 */
using UnityEngine;

public class DoneWayPointGizmo : MonoBehaviour
{
    
    void OnDrawGizmos ()
    {
        Gizmos.DrawIcon (transform.position, "wayPoint.png", true);
    }
}
