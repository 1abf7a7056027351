/*
 * Generic wrappers over GameObject's Type-based component lookups. They cast or filter the results
 * to T, so callers get a typed object or list without casting. T is limited only to reference
 * types.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
<summary>
Provides some additional methods for the GameObject.
</summary>
*/
public static class GameObjectExtensions
{
    public static T GetComponentOfType<T>(this GameObject RequestingObject) where T : class
    {
        // The as-cast gives null both when no component is found and when the one found is not a
        // T.
        return RequestingObject.GetComponent(typeof(T)) as T;
    }

    public static List<T> GetComponentsOfType<T>(this GameObject RequestingObject) where T : class
    {
        // OfType<T> keeps only the entries that are a T and drops nulls, then ToList builds a new
        // list; when nothing matches, the list is empty.
        return RequestingObject.GetComponents(typeof(T)).OfType<T>().ToList();
    }

    public static T GetComponentOfTypeInParent<T>(this GameObject RequestingObject) where T : class
    {
        return RequestingObject.GetComponentInParent(typeof(T)) as T;
    }

    public static List<T> GetComponentsOfTypeInParent<T>(this GameObject RequestingObject) where T : class
    {
        return RequestingObject.GetComponentsInParent(typeof(T)).OfType<T>().ToList();
    }

    public static T GetComponentOfTypeInChildren<T>(this GameObject RequestingObject) where T : class
    {
        return RequestingObject.GetComponentInChildren(typeof(T)) as T;
    }

    public static List<T> GetComponentsOfTypeInChildren<T>(this GameObject RequestingObject) where T : class
    {
        return RequestingObject.GetComponentsInChildren(typeof(T)).OfType<T>().ToList();
    }
}
