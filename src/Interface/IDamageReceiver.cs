using System;
using UnityEngine;

/// <summary>
/// Something that can take damage.
/// </summary>
public interface IDamageReceiver
{
    Boolean CanReceiveDamage();

    void ReceiveDamage(Component Sender, IDamage Damage);
}
