/*
 * Implements a looping vertical picker over an even number of recycled items. Init restores the
 * panel clip, fills the grid from the pool or the prefab, and sets how many values exist.
 * UpdateInfos then numbers the items so values wrap between 1 and the total, centred on MidVal.
 * When the bottom item rises past lastItem or the top item drops past firstItem, MoveDown or
 * MoveUp moves half the items by the full list height, swaps the halves in infos, and renumbers.
 * UpdateScale shrinks items around the center widget.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 循环滚动组件
/// </summary>
public class LoopSelect : MonoBehaviour {

	public UICenterOnChild centerOnChild;
    public UIGrid grid;
	public Transform lastItem;
	public Transform firstItem;
    public GameObject item;
    public UIScrollView scroll;
	
    public int totalShowNum;
	public int midIndex;
	public int itemOffset;
    public int initItemCount;
	public bool isVertical;
    public int minShowNum = 5;

	protected LoopItemInfo[] infos;
	protected Transform curLastItem;
	protected Transform curFirstItem;
	protected int curLastIndex;
	protected int curFirstIndex;
	protected Vector4 clipRange;
	protected UIPanel panel;

    //****scale观察窗口部分****//
    public UIWidget center;
    public float radius = 0.3f;
    protected GameObject[] childs;
    protected int MidVal = 1;

	public Transform poorParent;
    protected List<GameObject> poorItems = new List<GameObject>();

    virtual protected void OnStart () {
		// These checks only log setup problems; nothing else runs after them either way.
		if (initItemCount % 2 != 0) {
			Debuger.Log ("实例化item数量不为偶数！！！");
			return;
		}
		if (lastItem == null) {
			Debuger.Log ("下界限未初始化！！！");
			return;
		}
		if (firstItem == null) {
			Debuger.Log ("上界限未初始化！！！");
			return;
		}
	}

	void Awake () {
		// infos and childs are sized once here, so initItemCount must be set before Awake.
		infos = new LoopItemInfo[initItemCount];
		//把显示区域记下来，在初始化时会用到
		panel = scroll.transform.GetComponent<UIPanel> ();
		clipRange = panel.baseClipRegion;
        childs = new GameObject[infos.Length];
	}

    virtual protected void UpdateItems () {
        for (int i = 0; i < infos.Length; i++) {
            // childs mirrors infos slot by slot for UpdateScale. Values up to totalShowNum are
            // white; padding values above it are gray.
            childs[i] = infos[i].gameObject;
            UILabel titleLabel = infos[i].transform.Find("Label").GetComponent<UILabel>();
            titleLabel.text = infos[i].index.ToString();
            titleLabel.color = infos[i].index <= totalShowNum ? Color.white : Color.gray;
        }
    }

    virtual public void AddPoor () {
		// Destroy is deferred to the end of the frame. After that, initItemCount fresh clones
		// named item0 onward are added.
		for (int i = transform.childCount-1; i >= 0; i--) {
			Destroy(transform.GetChild(i).gameObject);
		}
        for (int i = initItemCount; i > 0; i--) {
            GameObject go = Instantiate(item) as GameObject;
			go.name = string.Format("item{0}",initItemCount-i);
			go.transform.parent = grid.transform;
			go.transform.localScale = Vector3.one;
        }
    }

    virtual public void Init (int num) {
        //把之前reposition更改的UIPanel.clipRange还原
        panel.baseClipRegion = clipRange;
        panel.clipOffset = Vector2.zero;

		//删除SpringPanel(向前查找，向后查找时都会用到它，如果不删除，上一状态还原时会用到)
		SpringPanel sp = scroll.transform.GetComponent<SpringPanel> ();
		if (sp != null) {
			Destroy (sp);
		}
		MidVal = midIndex;
        // Items are created only when there are no children; otherwise the existing children are
        // reused.
        if (transform.childCount == 0) {
            for (int i = 0; i < initItemCount; i++) {
				GameObject go = null;
				if(poorItems.Count > 0){
					go = poorItems[0];
					poorItems.RemoveAt(0);
				}else{
					go = Instantiate(item) as GameObject;
				}
				go.SetActive(true);
                go.name = string.Format("item{0}", i);
                go.transform.parent = grid.transform;
                go.transform.localScale = Vector3.one;
            }
        }
        grid.Reposition();
        // infos is filled in child order, so child i becomes slot i.
        for (int i = 0; i < infos.Length; i++) {
            infos[i] = transform.GetChild(i).GetComponent<LoopItemInfo>();
        }
        //初始化有几个item，如果少于minShowNum个，就把中间以外的item隐藏，默认全显示
        totalShowNum = num == 0 ? 1 : num;
        if (totalShowNum < minShowNum) {
            for (int i = 0; i < infos.Length; i++) {
                // Keeps minShowNum items around the middle. For example, with 10 items and
                // minShowNum 5, slots 3 to 7 stay active and dragging is switched off.
                if (i >= infos.Length / 2 - minShowNum / 2 && i < infos.Length / 2 + minShowNum - minShowNum / 2) {
                    infos[i].gameObject.SetActive(true);
                }
                else {
                    infos[i].gameObject.SetActive(false);
                }
            }
            scroll.dragEffect = UIScrollView.DragEffect.None;
        }
        else {
            for (int i = 0; i < infos.Length; i++) {
                infos[i].gameObject.SetActive(true);
            }
            scroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        }

		if (centerOnChild) {
			centerOnChild.onCenter = OnCenter;
		}

        UpdateInfos();
	}

	void Start () {
        OnStart();
	}

	/// <summary>
	/// Stores the centred item's value in midIndex, which the next Init uses as MidVal.
	/// </summary>
	virtual protected void OnCenter (GameObject center) {
		LoopItemInfo centerInfo = center.transform.GetComponent<LoopItemInfo> ();
		this.midIndex = centerInfo.index;
	}

    /// <summary>
    /// 根据与center的距离更改Item的scale
    /// </summary>
    virtual protected void UpdateScale () {
        if (center == null) {
            return;
        }
        // offset is half the center widget's world height. An item within that distance is scaled
        // by sqrt(radius²-y²)/radius, so radius 0.3 and y 0.18 give 0.8. The formula needs y no
        // larger than radius.
        float offset = (center.worldCorners[2] - center.worldCorners[0]).y / 2;
        for (int i = 0; i < infos.Length; i++) { 
            float y = Mathf.Abs(infos[i].transform.position.y - center.transform.position.y);
            if (y <= offset) {
                float hypo = Mathf.Sqrt(radius * radius - y * y);
                childs[i].transform.localScale = new Vector3(hypo / radius, hypo / radius, 1);
            }
            else {
                childs[i].transform.localScale = Vector3.one;
            }
        }
    }

    virtual protected void UpdateInfos () {
		// Short lists wrap over minShowNum values, and the extra values show in gray.
		int curTotalNum = totalShowNum < minShowNum ? minShowNum : totalShowNum;
        for (int i = 0; i < infos.Length; i++) {
            if (i < infos.Length / 2) {
                infos[i].groupID = 1;
            }
            else {
                infos[i].groupID = 2;
            }
            if (i == 0) {
                curFirstItem = infos[i].transform;
            }
            if (i == infos.Length - 1) {
                curLastItem = infos[i].transform;
            }
        }
        //下面更新Item显示的顺序

		int start = infos.Length / 2 - 1;
		int max = 0;
		while (start >= 0) {
			if ((MidVal - (max + 1)) % curTotalNum == 0) {
				infos[start].index = curTotalNum;
			} else if (MidVal - (max + 1) > 0) {
				infos[start].index = MidVal - (max + 1);
			} else {
				infos[start].index = curTotalNum - ((max + 1 - MidVal) % curTotalNum);
			}
			start--;
			max++;
		}
		// The bottom half starts at MidVal and counts up, wrapping past curTotalNum. In the same
		// example, slots 3 to 5 get 1, 2 and 3, so the slot at Length/2 always holds MidVal.
		int start_ = infos.Length / 2;
		int max_ = 0;
		while (start_ < infos.Length) {
			if ((MidVal + max_) % curTotalNum == 0) {
				infos[start_].index = curTotalNum;
			} else if (MidVal + max_ > curTotalNum) {
				// For example, MidVal 4 with a total of 5 gives 4, then 5, then (6-5)%5 = 1.
				infos[start_].index = (MidVal + max_ - curTotalNum) % curTotalNum ;
			} else {
				infos[start_].index = MidVal + max_;
			}
			start_ ++;
			max_ ++;
		}

        for (int i = 0; i < infos.Length; i++) {
            if (i == 0) {
                curFirstIndex = infos[i].index;
            }
            if (i == infos.Length - 1) {
                curLastIndex = infos[i].index;
            }
        }

        UpdateItems();
    }

	void Update () {
        if (infos == null || curLastItem == null || curFirstItem == null) {
			return;
		}

		if (isVertical) {
			// World-y checks: a list dragged up past the lower marker recycles the top half
			// downward, and a list dragged down past the upper marker does the reverse.
			if (curLastItem.transform.position.y > lastItem.transform.position.y) {
				MoveDown ();
			} else if (curFirstItem.transform.position.y < firstItem.transform.position.y) {
				MoveUp ();
			}
		}
        UpdateScale();
	}

    //交换两个元素
	protected void Swap < T >(ref T a, ref T b) {
		T t = a;
		a = b;
		b = t;
	}

    virtual protected void MoveDown () {
        // The new MidVal is the value after the bottom item, wrapping to 1 after totalShowNum. A
        // bottom value above totalShowNum leaves MidVal unchanged.
        for (int i = 0; i < infos.Length; i++) {
            if (i == infos.Length - 1) {
                int lastIndex = infos[i].index;
                if (lastIndex < totalShowNum) {
                    MidVal = lastIndex + 1;
                }
                else if (lastIndex == totalShowNum) {
                    MidVal = 1;
                }
            }
        }
		for (int i = 0; i < infos.Length; i++) {
			if (i < infos.Length / 2) {
				// The top half drops by the full list height (for example 6 items × 100 = 600) and
				// swaps places in infos with the bottom half. Its first item then sits at
				// Length/2, where UpdateInfos puts MidVal.
				infos[i].transform.localPosition -= new Vector3 (0, itemOffset * infos.Length, 0);
				this.Swap(ref infos[i],ref infos[i + infos.Length / 2]);
			}
		}
		UpdateInfos();
		Debuger.Log ("movedown");
	}

    virtual protected void MoveUp () {
        // The top item's value becomes MidVal. Once the bottom half moves above it and the halves
        // swap, that item lands at Length/2.
        for (int i = 0; i < infos.Length; i++) {
            if (i == 0) {
                MidVal = infos[i].index;
            }
        }
		for (int i = 0; i < infos.Length; i++) {
			if (i >= infos.Length / 2) {
				infos[i].transform.localPosition += new Vector3 (0, itemOffset * infos.Length, 0);
				this.Swap(ref infos[i],ref infos[i - infos.Length / 2]);
			}
		}
		UpdateInfos();
		Debuger.Log ("moveup");
    }
}
