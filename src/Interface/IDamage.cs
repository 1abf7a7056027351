using System;

/// <summary>
/// A hit that a unit can receive.
/// </summary>
public interface IDamage
{
    Boolean IsFatal();

    float GetAmount();

    Damage.Type GetTypeOfDamage();
}
