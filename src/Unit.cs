/*
 * Abstract base for units that registers each unit with UnitManager in Awake. It holds health that
 * starts at MaxHealth on first read and hands incoming damage to a subclass coroutine. Subclasses
 * define their unit type, hostile types and damage reaction. OnDeath raises Died and destroys the
 * object.
 */
using System.Collections.Generic;

using System;
using System.Collections;

using UnityEngine;

public abstract class Unit : ExtendedBehaviour, IDamageReceiver
{
    public enum Type
    {
        Player,
        Enemy,
        Ally,
        Neutral
    };

    /// <summary>
    /// Nullable so health takes MaxHealth on first read, after inspector values are applied; a set
    /// before that read wins.
    /// </summary>
    private System.Nullable<Single> _Health;

    public abstract Unit.Type GetUnitType();

    public abstract List<Unit.Type> GetEnemyUnitTypes();

    public abstract IEnumerator OnReceiveDamage(Component Sender, IDamage Damage);

    public Single LineOfSight = 10f;

    public Single RespawnTime = -1;

    public Single MaxHealth = 100f;

    public override void Awake()
    {
        base.Awake();
        UnitManager.Add(this);
    }

    public Single Health
    {
        get
        {
            if (false == this._Health.HasValue)
            {
                this._Health = this.MaxHealth;
            }

            return this._Health.Value;
        }
        set
        {
            this._Health = value;
        }
    }

    public virtual void Die()
    {
        // Zeroing health makes CanReceiveDamage false; this method does not start OnDeath.
        this.Health = 0f;
    }

    protected virtual IEnumerator OnDeath()
    {
        this.RaiseEvent(EventManager.Events.Died, this);
        // Destroy takes effect at the end of the frame, so Died listeners can still use the
        // object.
        Destroy(gameObject);

        yield break;
    }

    public virtual Boolean CanReceiveDamage()
    {
        return this.Health > 0f;
    }

    public virtual void ReceiveDamage(Component Sender, IDamage Damage)
    {
        // Damage handling runs as a coroutine on this unit, so it can span frames and stops if the
        // game object is destroyed or deactivated.
        this.StartCoroutine(this.OnReceiveDamage(Sender, Damage));
    }
}
