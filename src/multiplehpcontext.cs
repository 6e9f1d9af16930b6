/*
 * Splits one health fraction, expected in 0 to 1, across three bar contexts and a multiplier
 * label. On first use SetHpVal creates the bars, then sets each one full, empty or partial.
 */
using UnityEngine;
using EZData;

public class MultipleHpContext : Context
{
	private readonly Property<string> _privateLevelProperty = new Property<string>();
	private readonly Collection<BossHpBarContext> _privateHpCollection = new Collection<BossHpBarContext>(false);

	public Property<string> LevelProperty
	{
		get { return _privateLevelProperty; }
	}

	public string Level
	{
		get { return LevelProperty.GetValue(); }
		set { LevelProperty.SetValue(value); }
	}

	public Collection<BossHpBarContext> HpCollection
	{
		get { return _privateHpCollection; }
	}

	public void SetHpVal(float val)
	{
        // Bars are created only when the collection is empty, so later calls reuse the same three.
        if (HpCollection.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                BossHpBarContext tmp = new BossHpBarContext();
                HpCollection.Add(tmp);
            }
        }

		for(int i = 0;i<3;i++)
		{
			// Item 2 covers the lowest third and item 0 the highest, hence the 2-i index.
			BossHpBarContext tmp = HpCollection.GetItem(2-i);
			float min = (i)/3.0f;
			float max = (i+1)/3.0f;

			// Trace for 0.5: item 2 is full, item 1 gets (0.5-1/3)*3 = 0.5 and Level becomes "x2",
			// and item 0 is empty. At exactly 1/3 both the first and second thirds match, so the
			// later one wins. Outside 0 to 1 no third matches and Level keeps its old value.
			if (val >= min && val <= max)
			{
				tmp.BarValue = (val - min)/(1.0f/3);
				Level = "x"+(i+1);
			}
			else if(val<min)
			{
				tmp.BarValue = 0;
			}
			else
			{
				tmp.BarValue = 1;
			}
		}
	}
}
