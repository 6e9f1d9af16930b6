/// <summary>
/// Drives a recycled vertical list of climb-tower floor items: a fixed pool of items in infos is
/// given 1-based floor indices around MidVal, and each item in range is filled from
/// page.climbDatas. Init builds or reuses the pool, sets MidVal and startIndex to midIndex and
/// assigns indices. MoveUp and MoveDown move half the pool and shift MidVal, so scrolling never
/// creates objects. UpdateInfos always ends in UpdateItems, which calls SetData, and OnCenter
/// re-highlights the centered item's tower graphic. startIndex marks the item that keeps the arrow,
/// and maxIndex decides which passed floors stay locked.
/// </summary>
public class LoopSelectClimbTower : LoopSelect
{
    public PageClimbTower page;
    private UnityEngine.GameObject centerObj;
    public int startIndex;
    public int maxIndex;
    /// <summary>
    /// Rebinds every pooled item to its current index; index n reads climbDatas[n - 1], and indices
    /// outside 1..totalShowNum skip SetData and keep their previous visuals.
    /// </summary>
    protected override void UpdateItems()
    {
        for (int i = 0; i < infos.Length; i++)
        {
            childs[i] = infos[i].gameObject;
            if (infos[i].index >= 1 && infos[i].index <= totalShowNum)
            {
                SetData(childs[i], page.climbDatas[infos[i].index - 1], infos[i].index);
            }
        }
    }
    /// <summary>
    /// Lets outside code rebind items to climbDatas without reassigning indices or moving items.
    /// </summary>
    public void NewUpdateItems()
    {
        this.UpdateItems();
    }
    /// <summary>
    /// A null entry draws an unreached floor that is always locked: index 1 gets the tower03 look
    /// with an empty label, and other indices show floor number index - 1, so index 2 displays "1".
    /// </summary>
    private void SetData(UnityEngine.GameObject item, object data, int index)
    {
        if (data == null)
        {
            item.transform.Find("Lock").gameObject.SetActive(true);
            if (index == 1)
            {
                item.transform.Find("ClimbLv").GetComponent<UILabel>().text = string.Empty;
                item.transform.Find("IsPass").gameObject.SetActive(false);
                item.transform.Find("NoPass").gameObject.SetActive(false);
                item.transform.Find("tower02").gameObject.SetActive(false);
                item.transform.Find("tower03").gameObject.SetActive(true);
                item.transform.Find("tower01").gameObject.SetActive(false);
                item.transform.Find("Arrow").gameObject.SetActive(false);
            }
            else
            {
                item.transform.Find("ClimbLv").GetComponent<UILabel>().text = (index - 1).ToString();
                item.transform.Find("IsPass").gameObject.SetActive(false);
                item.transform.Find("NoPass").gameObject.SetActive(true);
                // Only the item at startIndex gets tower02 and the arrow; every other item uses
                // tower01.
                if (index != startIndex)
                {
                    item.transform.Find("tower02").gameObject.SetActive(false);
                    item.transform.Find("tower03").gameObject.SetActive(false);
                    item.transform.Find("tower01").gameObject.SetActive(true);
                    item.transform.Find("Arrow").gameObject.SetActive(false);
                }
                else
                {
                    item.transform.Find("tower02").gameObject.SetActive(true);
                    item.transform.Find("tower03").gameObject.SetActive(false);
                    item.transform.Find("tower01").gameObject.SetActive(false);
                    item.transform.Find("Arrow").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // Passed floors are locked only past maxIndex; with maxIndex 5, index 5 stays unlocked
            // and index 6 is locked.
            item.transform.Find("Lock").gameObject.SetActive(index > maxIndex);
            if (index != startIndex)
            {
                item.transform.Find("tower02").gameObject.SetActive(false);
                item.transform.Find("tower03").gameObject.SetActive(false);
                item.transform.Find("tower01").gameObject.SetActive(true);
                item.transform.Find("Arrow").gameObject.SetActive(false);
            }
            else
            {
                item.transform.Find("tower02").gameObject.SetActive(true);
                item.transform.Find("tower03").gameObject.SetActive(false);
                item.transform.Find("tower01").gameObject.SetActive(false);
                item.transform.Find("Arrow").gameObject.SetActive(true);
            }
            // The entry must be a string-keyed dictionary holding head, lv, nickName and passFp; a
            // missing key throws KeyNotFoundException, and a non-dictionary entry leaves passInfo
            // null.
            System.Collections.Generic.Dictionary<string, object> passInfo = data as System.Collections.Generic.Dictionary<string, object>;
            item.transform.Find("IsPass").gameObject.SetActive(true);
            item.transform.Find("NoPass").gameObject.SetActive(false);
            string head = passInfo["head"].ToString();
            // The same head value selects the icon, background and frame sprites through UserMgr.
            item.transform.Find("IsPass/SummonerIcon").GetComponent<UISprite>().spriteName = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            item.transform.Find("IsPass/SummonerIcon/HeroBg").GetComponent<UISprite>().spriteName = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            item.transform.Find("IsPass/SummonerIcon/HeroBox").GetComponent<UISprite>().spriteName = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            item.transform.Find("IsPass/SummonerIcon/lblLevel").GetComponent<UILabel>().text = passInfo["lv"].ToString();
            item.transform.Find("IsPass/SummonerName").GetComponent<UILabel>().text = passInfo["nickName"].ToString();
            item.transform.Find("ClimbLv").GetComponent<UILabel>().text = (index - 1).ToString();
            // passFp is passed through LocalizationMgr with a bare {0} pattern before display.
            item.transform.Find("IsPass/passTime").GetComponent<UILabel>().text = DataSingleton<LocalizationMgr>.instance.GetValue("{0}", new object[]
            {
                passInfo["passFp"].ToString()
            });
        }
    }
    /// <summary>
    /// Returns every in-range item except index 1 to the plain tower01 look so only one item stays
    /// highlighted; Arrow is not touched, so it stays on the startIndex item.
    /// </summary>
    private void ResetAllBg()
    {
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i].index >= 1 && infos[i].index <= totalShowNum)
            {
                if (infos[i].index != 1)
                {
                    infos[i].gameObject.transform.Find("tower02").gameObject.SetActive(false);
                    infos[i].gameObject.transform.Find("tower03").gameObject.SetActive(false);
                    infos[i].gameObject.transform.Find("tower01").gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Runs as the UICenterOnChild callback that Init registers.
    /// </summary>
    protected override void OnCenter(UnityEngine.GameObject center)
    {
        this.centerObj = center;
        base.OnCenter(center);
        LoopItemInfo centerInfo = center.GetComponent<LoopItemInfo>();
        // Centering the index 1 item keeps its tower03 look and leaves the other highlights as
        // they were.
        if (centerInfo.index == 1)
        {
            return;
        }
        this.ResetAllBg();
        center.transform.Find("tower02").gameObject.SetActive(true);
        center.transform.Find("tower01").gameObject.SetActive(false);
        center.transform.Find("tower03").gameObject.SetActive(false);
    }
    /// <summary>
    /// Empty override, so the base UpdateScale logic never runs for this list.
    /// </summary>
    protected override void UpdateScale()
    {
    }
    /// <summary>
    /// Resets the scroll panel to a fixed offset and clip state, then lays out and indexes the pool
    /// starting from midIndex.
    /// </summary>
    public override void Init(int num)
    {
        this.panel.transform.localPosition = new UnityEngine.Vector3(160f, 0f, 0f);
        this.panel.baseClipRegion = this.clipRange;
        this.panel.clipOffset = UnityEngine.Vector2.zero;
        // Destroying any SpringPanel stops a scroll animation still in progress from moving the
        // panel after this reset.
        SpringPanel springPanel = this.scroll.transform.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            UnityEngine.Object.Destroy(springPanel);
        }
        this.MidVal = this.midIndex;
        // startIndex stays at the opening middle index, so the arrow marks the floor the list
        // opened on even after scrolling.
        this.startIndex = this.midIndex;
        // Items are created only when the transform has no children, so later calls reuse the
        // existing ones; objects in poorItems are taken first, otherwise the item prefab is
        // cloned.
        if (base.transform.childCount == 0)
        {
            for (int i = 0; i < this.initItemCount; i++)
            {
                UnityEngine.GameObject itemObject = null;
                if (this.poorItems.Count > 0)
                {
                    itemObject = this.poorItems[0];
                    this.poorItems.RemoveAt(0);
                }
                else
                {
                    itemObject = (UnityEngine.Object.Instantiate(this.item) as UnityEngine.GameObject);
                }
                itemObject.SetActive(true);
                itemObject.name = string.Format("item{0}", i);
                itemObject.transform.parent = this.grid.transform;
                itemObject.transform.localScale = UnityEngine.Vector3.one;
            }
        }
        this.grid.Reposition();
        // infos is filled in child order, so infos.Length must not exceed the child count.
        for (int j = 0; j < this.infos.Length; j++)
        {
            this.infos[j] = base.transform.GetChild(j).GetComponent<LoopItemInfo>();
        }
        // A count of 0 is treated as 1, so at least one floor is indexed.
        this.totalShowNum = ((num != 0) ? num : 1);
        this.UpdateInfos();
        // With fewer floors than minShowNum, a window around the middle is shown instead; 10
        // items, minShowNum 4 and totalShowNum 2 activate k from 3 to 7.
        if (this.totalShowNum < this.minShowNum)
        {
            for (int k = 0; k < this.infos.Length; k++)
            {
                if (k >= this.infos.Length / 2 - this.minShowNum / 2 && k < this.infos.Length / 2 + this.totalShowNum + this.minShowNum / 2)
                {
                    this.infos[k].gameObject.SetActive(true);
                }
                else
                {
                    this.infos[k].gameObject.SetActive(false);
                }
            }
            this.scroll.dragEffect = UIScrollView.DragEffect.None;
        }
        else
        {
            this.ControllItems();
        }
        this.scroll.dragEffect = UIScrollView.DragEffect.Momentum;
        if (this.centerOnChild)
        {
            // Hooks OnCenter so centering an item updates the tower highlight.
            this.centerOnChild.onCenter = new UICenterOnChild.OnCenterCallback(this.OnCenter);
        }
    }
    /// <summary>
    /// Activates only items whose index is a real floor in 1..totalShowNum.
    /// </summary>
    private void ControllItems()
    {
        for (int i = 0; i < this.infos.Length; i++)
        {
            this.infos[i].gameObject.SetActive(this.infos[i].index <= this.totalShowNum && this.infos[i].index >= 1);
        }
    }
    /// <summary>
    /// Assigns indices that descend through the array: with 6 items and MidVal 5, infos[0..5] get
    /// 8, 7, 6, 5, 4, 3, so infos[Length / 2] always holds MidVal. It also records the first and
    /// last item and index, then rebinds the visuals.
    /// </summary>
    protected override void UpdateInfos()
    {
        for (int i = 0; i < this.infos.Length; i++)
        {
            if (i < this.infos.Length / 2)
            {
                this.infos[i].groupID = 1;
            }
            else
            {
                this.infos[i].groupID = 2;
            }
            if (i == 0)
            {
                this.curFirstItem = this.infos[i].transform;
            }
            if (i == this.infos.Length - 1)
            {
                this.curLastItem = this.infos[i].transform;
            }
        }
        int upperIndex = this.infos.Length / 2 - 1;
        int upperStep = 0;
        while (upperIndex >= 0)
        {
            this.infos[upperIndex].index = this.MidVal + upperStep + 1;
            upperIndex--;
            upperStep++;
        }
        int lowerIndex = this.infos.Length / 2;
        int lowerStep = 0;
        while (lowerIndex < this.infos.Length)
        {
            this.infos[lowerIndex].index = this.MidVal - lowerStep;
            lowerIndex++;
            lowerStep++;
        }
        for (int j = 0; j < this.infos.Length; j++)
        {
            if (j == 0)
            {
                this.curFirstIndex = this.infos[j].index;
            }
            if (j == this.infos.Length - 1)
            {
                this.curLastIndex = this.infos[j].index;
            }
        }
        this.UpdateItems();
    }
    /// <summary>
    /// Moves the upper half of the pool below the lower half by the full pool height and swaps the
    /// halves in infos. MidVal becomes the last index minus 1, so 8..3 becomes 5..0; the items
    /// holding 5, 4 and 3 keep their indices and only the moved items get new ones.
    /// </summary>
    protected override void MoveDown()
    {
        for (int i = 0; i < this.infos.Length; i++)
        {
            if (i == this.infos.Length - 1)
            {
                int index = this.infos[i].index;
                this.MidVal = index - 1;
            }
        }
        for (int j = 0; j < this.infos.Length; j++)
        {
            if (j < this.infos.Length / 2)
            {
                this.infos[j].transform.localPosition -= new UnityEngine.Vector3(0f, this.itemOffset * this.infos.Length, 0f);
                // Pairs j with j + Length / 2 so the array order again runs from highest index to
                // lowest.
                this.Swap<LoopItemInfo>(ref this.infos[j], ref this.infos[j + this.infos.Length / 2]);
            }
        }
        this.UpdateInfos();
        // Hides items pushed below floor 1 or past totalShowNum, such as a new index 0.
        this.ControllItems();
    }
    /// <summary>
    /// Mirror of MoveDown: the lower half rises by the pool height and moves to the front of infos,
    /// and MidVal takes the first index, so 8..3 becomes 11..6.
    /// </summary>
    protected override void MoveUp()
    {
        for (int i = 0; i < this.infos.Length; i++)
        {
            if (i == 0)
            {
                this.MidVal = this.infos[i].index;
            }
        }
        for (int j = 0; j < this.infos.Length; j++)
        {
            if (j >= this.infos.Length / 2)
            {
                this.infos[j].transform.localPosition += new UnityEngine.Vector3(0f, this.itemOffset * this.infos.Length, 0f);
                this.Swap<LoopItemInfo>(ref this.infos[j], ref this.infos[j - this.infos.Length / 2]);
            }
        }
        this.UpdateInfos();
        this.ControllItems();
    }
}
