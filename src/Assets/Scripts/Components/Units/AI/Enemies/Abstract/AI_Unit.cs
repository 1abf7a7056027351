/*
 * Declares the abstract base for AI-driven units, adding a five-value state (idle, patrol, chase,
 * attack, dead) and chase and attack switches to Unit. The state sits in a public field behind a
 * property, and subclasses must still supply their unit type and enemy types.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Components.Units.AI.Enemies.Abstract
{
    public abstract class AI_Unit : Unit
    {
        public enum AI_State
        {
            Idle,
            Patrol,
            Chase,
            Attack,
            Dead
        };

        /**
         * States.
         */
        public AI_State                     _ActiveState;
        
        /**
         * Configuration.
         */
        public Boolean                      AI_CanChase     = true;
        public Boolean                      AI_CanAttack    = true;
        
        public AI_State ActiveState
        {
            get
            {
                return this._ActiveState;
            }

            set
            {
                // The setter only writes when the value differs, and nothing else happens on a
                // change.
                if (value != this._ActiveState)
                {
                    this._ActiveState = value;
                }
            }
        }
        
        /// <summary>
        /// Re-declaring these Unit members as abstract overrides keeps them abstract for every AI
        /// subclass.
        /// </summary>
        public override abstract Unit.Type GetUnitType();

        public override abstract List<Unit.Type> GetEnemyUnitTypes();
    }
}
