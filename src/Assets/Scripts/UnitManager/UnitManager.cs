using System.Collections.Generic;

namespace Assets.Scripts.UnitManager
{
    /// <summary>
    /// Keeps the units that registered on Awake, and finds the player among them.
    /// </summary>
    public class UnitManager
    {
        private List<Unit> Units = new List<Unit>();

        public void Add(Unit Unit)
        {
            if (!Units.Contains(Unit))
            {
                Units.Add(Unit);
            }
        }

        /// <summary>
        /// The latest registered player unit that still exists, or null. Units destroyed with an
        /// earlier scene are dropped.
        /// </summary>
        public Unit Player
        {
            get
            {
                Units.RemoveAll( e => null == e );

                for (int i = Units.Count - 1; i >= 0; i--)
                {
                    if (Unit.Type.Player == Units[i].GetUnitType())
                    {
                        return Units[i];
                    }
                }
                return null;
            }
        }
    }
}
