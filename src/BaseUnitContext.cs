/*
 * Base for bindable list items identified by ID and CID. Setting either to a new non-empty value
 * runs the virtual Init, which subclasses use to fill their properties before calling this Init.
 */
using UnityEngine;
using EZData;

public class BaseUnitContext : Context {
	private	string	mID = string.Empty;
	private	string	mCID = string.Empty;

	public	string	ID{
		get{
			return	mID;
		}
		set{
			if(mID != value)
			{
				mID	= value;
				if(!string.IsNullOrEmpty(mID))
					Init();
			}
		}
	}
	
	public	string	CID{
		get{
			return	mCID;
		}
		set{
			if(mCID != value)
			{
				mCID	= value;
				if(!string.IsNullOrEmpty(mCID))
					Init();
			}
		}
	}

	private readonly Property<bool> _privateIsShowProperty = new Property<bool> ();
	public Property<bool> IsShowProperty { get { return _privateIsShowProperty; } }
	public bool IsShow {
		get { return IsShowProperty.GetValue (); }
		set { IsShowProperty.SetValue (value);}
	}

	/// <summary>
	/// IsShow is copied first, but if ID or CID changes, Init runs and sets IsShow back to true.
	/// </summary>
	public virtual void Copy(BaseUnitContext source)
	{
		IsShow = source.IsShow;
		ID = source.ID;
		CID	= source.CID;
	}

 
    
	public virtual void Init()
	{
		IsShow = true;
	}
}
