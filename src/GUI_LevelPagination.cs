/*
 * Pages through the playable levels from the level config. Awake sets the item count and opens the
 * page holding the next level to play. Range slices the level list for the current page and is
 * cached until a page turn clears it.
 */
using System.Collections.Generic;

using System;

public class GUI_LevelPagination : GUI_Pagination {
    private List<Config_Level.Level> _Range;

    // Use this for initialization
    public override void Awake() {
        base.Awake();
        this.ItemCount = this.GameManager.GetLevelConfig().PlayableLevels.Count;

        // The next level to play is saved highest plus one, capped by the config and never below
        // 1.
        Int32 HighestPlayableLevel  = Math.Max(1, Math.Min(this.GameManager.GetGameDataReader().GetHighestLevel()  + 1, this.GameManager.GetLevelConfig().HighestPlayableLevel));
        // Nine levels per page: next level 10 gives ceiling(10 / 9) = 2, so page 2 opens.
        this.CurrentPage            = (Int32)Math.Ceiling(HighestPlayableLevel / 9d);
    }

    public List<Config_Level.Level> Range
    {
        get
        {
            if (null == this._Range)
            {
                // List.GetRange takes a start index and a count, so RangeFrom and RangeUntil must
                // be those and lie within the list.
                this._Range = this.GameManager.GetLevelConfig().PlayableLevels.GetRange(RangeFrom, RangeUntil);
            }
            return this._Range;
        }
    }

    public override void PreviousPage()
    {
        // Clearing the cache makes the next Range read slice the new page.
        this._Range = null;
        base.PreviousPage();
    }

    public override void NextPage()
    {
        _Range = null;
        base.NextPage();
    }
}
