/*
 * Bindable tab item: tagId identifies a page, and subclasses override OnClickItem.
 */
using UnityEngine;
using EZData;

public class BaseTagItem : Context {
    //ID指向具体的界面
    public int tagId;

    public virtual void OnClickItem(){

    }
}
