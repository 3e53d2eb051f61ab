/*
 * Searches a parent's children in order and returns the first one with the name, or null; with
 * deep, each child's whole subtree is searched before the next child, so a grandchild can win over
 * a later direct child. FindChild is the deep search.
 */
using UnityEngine;

public class DisplayUtil
{
    /// <summary>
    /// The child named name; deep also searches the children's children.
    /// </summary>
    public static GameObject GetChild(GameObject parent, string name, bool deep)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = deep ? GetChild(child.gameObject, name, true) : null;
            if (found)
            {
                return found;
            }
        }
        return null;
    }

    public static GameObject FindChild(GameObject parent, string name)
    {
        return GetChild(parent, name, true);
    }
}
