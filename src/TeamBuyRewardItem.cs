/*
 * Holds one bindable reward entry: State and Tip live in EZData properties, while itemId and index
 * are plain fields. Copy takes all four from another entry and then runs the base copy. A click
 * sends request 8902 with isGet 2, the item id and the index, but only while State is 0.
 */
using EZData;

public class TeamBuyRewardItem : BaseItemContext
    {
        public int index;
        public string itemId;
        private readonly Property<int> _privateStateProperty = new Property<int>();

        public Property<int> StateProperty
        {
            get
            {
                return _privateStateProperty;
            }
        }

        public int State
        {
            get
            {
                return StateProperty.GetValue();
            }
            set
            {
                StateProperty.SetValue(value);
            }
        }


        private readonly Property<string> _privateTipProperty = new Property<string>();

        public Property<string> TipProperty
        {
            get
            {
                return _privateTipProperty;
            }
        }

        public string Tip
        {
            get
            {
                return TipProperty.GetValue();
            }
            set
            {
                TipProperty.SetValue(value);
            }
        }

        public override void Copy(BaseUnitContext source)
        {
            // The source must be a TeamBuyRewardItem; any other type throws InvalidCastException.
            TeamBuyRewardItem _source = (TeamBuyRewardItem)source;
            State = _source.State;
            Tip = _source.Tip;
            itemId = _source.itemId;
            index = _source.index;
            base.Copy(source);
        }

        public override void OnClickItem()
        {
            UnityEngine.Debug.Log("State:" + State);
            // Any non-zero State ignores the click without sending a request.
            if (State != 0)
            {
                return;
            }

            System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("isGet", 2);
            dic.Add("id", itemId);
            dic.Add("index", index);
            HttpRequestControl.instance.SendRequest("8902", dic);
        }
    }
