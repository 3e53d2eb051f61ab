/*
 * Asks the current EventSystem whether the pointer is over UI.
 */
using UnityEngine.EventSystems;

public class RaycastTools
{
    public bool IsPointerOverUIObject()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }
}
