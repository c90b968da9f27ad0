using UnityEngine;

/// <summary>
/// Transform helpers for the UI.
/// </summary>
public static class UnityHelper
{
    /// <summary>
    /// The first descendant with the given name (depth-first), or null.
    /// </summary>
    public static Transform FindTheChildNode(GameObject goParent, string childName)
    {
        return FindInChildren(goParent.transform, childName);
    }

    /// <summary>
    /// Puts the child under the parent at local position zero and scale one.
    /// </summary>
    public static void SetParent(Transform parent, Transform child)
    {
        child.SetParent(parent, false);
        child.localPosition = Vector3.zero;
        child.localScale = Vector3.one;
    }

    private static Transform FindInChildren(Transform parent, string childName)
    {
        foreach (Transform child in parent)
        {
            if (child.name == childName)
            {
                return child;
            }

            Transform found = FindInChildren(child, childName);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}
