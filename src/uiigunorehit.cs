/*
 * Rejects every raycast hit, so clicks pass through this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class uiigunorehit : MonoBehaviour, ICanvasRaycastFilter
{

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {

        return (false);
    }
}
