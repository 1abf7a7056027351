/*
 * Describes one hit as a value object holding an amount, a damage kind and a fatal flag, all read
 * through getters. Damage built through its public constructors is never fatal. FatalDamage sets
 * the flag and a fixed amount of -1, so IsFatal is what tells it apart.
 */
using UnityEngine;
using System;

/**
 * Represent a hit between two units.
 */

public class Damage : IDamage 
{
    protected Boolean                   Fatal;

    protected float                     Amount;

    protected Damage.Type               TypeOfDamage;

    public enum Type {
        Default,
        Eat,
        Poison,
        Burn,
        Wasp
    }
    
    /// <summary>
    /// Leaves all fields at their defaults; only subclasses that set the fields themselves can use
    /// it.
    /// </summary>
    protected Damage()
    {
        // Do nothing here
    }

    public Damage(float Amount) : this(Amount, Damage.Type.Default)
    {

    }

    public Damage(float Amount, Damage.Type TypeOfDamage)
    {
        this.Amount         = Amount;
        this.TypeOfDamage   = TypeOfDamage;
    }

    public Boolean IsFatal()
    {
        return this.Fatal;
    }

    public float GetAmount()
    {
        return this.Amount;
    }

    public Damage.Type GetTypeOfDamage()
    {
        return this.TypeOfDamage;
    }
}

public class FatalDamage : Damage
{
    public FatalDamage() : this(Type.Default)
    {

    }

    public FatalDamage(Damage.Type TypeOfDamage)
    {
        this.Fatal          = true;
        // The amount is always -1 here; only the fatal flag marks this hit.
        this.Amount         = -1f;
        this.TypeOfDamage   = TypeOfDamage;
    }
}
