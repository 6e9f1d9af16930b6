/*
 * Holds three bindable strings for a child page: name, description and remaining time. The page
 * makes a new context when it wakes and attaches it to its itemData. Nothing in this file writes
 * the values.
 */
using UnityEngine;
using EZData;

public class PageDoubleActivityContext : Context {
	private readonly Property<string> _privateNameProperty = new Property<string>();
	private readonly Property<string> _privateDescriptProperty = new Property<string>();
	private readonly Property<string> _privateRemainTimeProperty = new Property<string>();
	public PageDoubleActivityContext() {
	}
	public Property<string> NameProperty {
		get {
			return _privateNameProperty;
		}
	}
	public string Name {
		get {
			return NameProperty.GetValue();
		}
		set {
			NameProperty.SetValue(value);
		}
	}
	public Property<string> DescriptProperty {
		get {
			return _privateDescriptProperty;
		}
	}
	public string Descript {
		get {
			return DescriptProperty.GetValue();
		}
		set {
			DescriptProperty.SetValue(value);
		}
	}
	public Property<string> RemainTimeProperty {
		get {
			return _privateRemainTimeProperty;
		}
	}
	public string RemainTime {
		get {
			return RemainTimeProperty.GetValue();
		}
		set {
			RemainTimeProperty.SetValue(value);
		}
	}
}
public class PageDoubleActivity : ChildTweenPage {
	private PageDoubleActivityContext context;
	public override void  OnAwake ()
	{
		// Each OnAwake makes a fresh context, so values set on an earlier context are not carried
		// over.
		context = new PageDoubleActivityContext ();
		itemData.SetContext (context);
	}
}
