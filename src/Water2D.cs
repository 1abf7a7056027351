using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A body of water: tells each IWaterContactListener on an object when the object enters it and
/// when it leaves it again, once each way however many of its colliders touch the water.
/// </summary>
public class Water2D : ExtendedBehaviour
{
    /// <summary>
    /// The objects in the water by instance id, with the number of their colliders inside.
    /// </summary>
    private Dictionary<int, int> CollidersInside = new Dictionary<int, int>();

    public void OnTriggerEnter2D(Collider2D Other)
    {
        GameObject Body = Other.gameObject;
        int Id = Body.GetInstanceID();
        int Count;

        CollidersInside.TryGetValue(Id, out Count);
        CollidersInside[Id] = Count + 1;

        if (0 == Count)
        {
            foreach (IWaterContactListener Listener in Body.GetComponentsOfType<IWaterContactListener>())
            {
                Listener.OnWaterContactEnter(this);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D Other)
    {
        GameObject Body = Other.gameObject;
        int Id = Body.GetInstanceID();
        int Count;

        if (!CollidersInside.TryGetValue(Id, out Count))
        {
            return;
        }

        if (Count > 1)
        {
            CollidersInside[Id] = Count - 1;
        }
        else
        {
            CollidersInside.Remove(Id);

            foreach (IWaterContactListener Listener in Body.GetComponentsOfType<IWaterContactListener>())
            {
                Listener.OnWaterContactExit(this);
            }
        }
    }
}
