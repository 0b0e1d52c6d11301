/*
 * Rejects every raycast location, so UI raycasts never hit this object's graphics.
 */
using UnityEngine;

public class DUIRayIgnore : MonoBehaviour, ICanvasRaycastFilter
{
    #region ICanvasRaycastFilter 成员

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }

    #endregion
}
