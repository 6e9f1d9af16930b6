/*
 * Drives a three-segment boss health display: SetHpVal creates three bar contexts on first use,
 * then sets each bar's fill and the Level label from a fraction and a segment number.
 */
using EZData;

public class WorldBossHpContext : Context
{
    Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get { return _privateLevelProperty; }
    }
    public string Level
    {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }

    Collection<BossHpBarContext> _privateHpCollection = new Collection<BossHpBarContext>();
    public Collection<BossHpBarContext> HpCollection
    {
        get { return _privateHpCollection; }
    }

    /// <summary>
    /// Bars start full, then segments before num are emptied and segment num gets percent; e.g. num
    /// 2, percent 0.4 gives bars 0, 0.4, 1 and Level "x2". A num outside 1 to 3 leaves all bars
    /// full and Level "x3".
    /// </summary>
    public void SetHpVal(float percent, int num)
    {
        if (HpCollection.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                BossHpBarContext bhbc = new BossHpBarContext();
                HpCollection.Add(bhbc);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            BossHpBarContext bhbc = HpCollection.GetItem(2 - i);
            // Level is overwritten on each pass, so it ends as "x3" after this loop.
            Level = "x" + (i + 1).ToString();
            bhbc.BarValue = 1;

        }
        if (num == 1)
        {
            BossHpBarContext bhbc = HpCollection.GetItem(num - 1);
            bhbc.BarValue = percent;
            Level = "x3";
        }
        if (num == 2)
        {
            BossHpBarContext bhbc1 = HpCollection.GetItem(0);
            BossHpBarContext bhbc2 = HpCollection.GetItem(1);
            bhbc1.BarValue = 0;
            bhbc2.BarValue = percent;
            Level = "x2";
        }
        if (num == 3)
        {
            BossHpBarContext bhbc1 = HpCollection.GetItem(0);
            BossHpBarContext bhbc2 = HpCollection.GetItem(1);
            BossHpBarContext bhbc3 = HpCollection.GetItem(2);
            bhbc1.BarValue = 0;
            bhbc2.BarValue = 0;
            bhbc3.BarValue = percent;
            Level = string.Empty;
        }
    }
}
