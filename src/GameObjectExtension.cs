using UnityEngine;

/// <summary>
/// Extension helpers for GameObject.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// Returns the existing component when there is one, so repeated calls never stack a second
    /// copy.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject target) where T : Component
    {
        //check if component typeof exists. try get, else try add new componetn
        T comp = target.GetComponent<T>();
        if (comp != null) return comp;
        return target.AddComponent<T>();
    }

}
