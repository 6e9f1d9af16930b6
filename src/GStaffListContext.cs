/*
 * Holds one guild member's row for a list view. It keeps six string values, each in a read-only
 * EZData Property, with a plain property that reads and writes through that Property.
 * PageGuildHall creates one per member and adds it to GuildHallContext.StuffList.
 */
using UnityEngine;
using EZData;

public class GStaffListContext : Context
{
    /// <summary>
    /// The Property object is created once and never replaced, so anything bound to GSNameProperty
    /// keeps seeing later SetValue calls.
    /// </summary>
    private readonly Property<string> _privateGSNameProperty = new Property<string> ();

    public Property<string> GSNameProperty {
        get {
            return _privateGSNameProperty;
        }
    }

    public string GSName {
        get {
            return GSNameProperty.GetValue ();
        }
        set {
            GSNameProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGSLevelProperty = new Property<string> ();

    public Property<string> GSLevelProperty {
        get {
            return _privateGSLevelProperty;
        }
    }

    public string GSLevel {
        get {
            return GSLevelProperty.GetValue ();
        }
        set {
            GSLevelProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGSIconProperty = new Property<string> ();

    public Property<string> GSIconProperty {
        get {
            return _privateGSIconProperty;
        }
    }

    public string GSIcon {
        get {
            return GSIconProperty.GetValue ();
        }
        set {
            GSIconProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGSVIPLevelProperty = new Property<string> ();

    public Property<string> GSVIPLevelProperty {
        get {
            return _privateGSVIPLevelProperty;
        }
    }

    /// <summary>
    /// Filled as text with the VIP level that PageGuildHall derives from the member's recharge
    /// total.
    /// </summary>
    public string GSVIPLevel {
        get {
            return GSVIPLevelProperty.GetValue ();
        }
        set {
            GSVIPLevelProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGSContributionProperty = new Property<string>
        ();

    public Property<string> GSContributionProperty {
        get {
            return _privateGSContributionProperty;
        }
    }

    public string GSContribution {
        get {
            return GSContributionProperty.GetValue ();
        }
        set {
            GSContributionProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGSPostProperty = new Property<string> ();

    public Property<string> GSPostProperty {
        get {
            return _privateGSPostProperty;
        }
    }

    /// <summary>
    /// Holds a sprite name, not a post label. PageGuildHall sets it from the member's job value, so
    /// jobs 3 and 2 get their own icons and every other job shares one name.
    /// </summary>
    public string GSPost {
        get {
            return GSPostProperty.GetValue ();
        }
        set {
            GSPostProperty.SetValue (value);
        }
    }
}
