/*
 * Backs the forecast reward page with a nested EZData model: an info text plus a collection of
 * reward entries, each with a name and its own collection of item icons. PageGuildForcastReward
 * creates the entries and icon contexts, adds them to their collections and then sets their
 * values.
 */
using UnityEngine;
using EZData;

public class PageGuildForcastRewardContext : Context
{
    /// <summary>
    /// One reward tier. Name is the localized tier title built from the tier's position in the
    /// order the table's values are read.
    /// </summary>
    public class RewardContext : Context {
        private readonly Property<string> _privateNameProperty = new Property<string>();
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
        
        /// <summary>
        /// Holds one RewardIconContext per item in that tier's item string.
        /// </summary>
        private readonly Collection<RewardIconContext> _privateIconList = new Collection<RewardIconContext>(false);
        public Collection<RewardIconContext> IconList {
            get {
                return _privateIconList;
            }
        }
    }
    /// <summary>
    /// One item in a tier. Icon comes from Tools.GetIconByDataId, Count is the raw text after the
    /// ampersand, and IsShow is set true by the page for every icon it builds.
    /// </summary>
    public class RewardIconContext : Context {
        private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
        public Property<bool> IsShowProperty {
            get {
                return _privateIsShowProperty;
            }
        }
        public bool IsShow {
            get {
                return IsShowProperty.GetValue();
            }
            set {
                IsShowProperty.SetValue(value);
            }
        }
        private readonly Property<string> _privateIconProperty = new Property<string>();
        public Property<string> IconProperty {
            get {
                return _privateIconProperty;
            }
        }
        public string Icon {
            get {
                return IconProperty.GetValue();
            }
            set {
                IconProperty.SetValue(value);
            }
        }
        private readonly Property<string> _privateCountProperty = new Property<string>();
        public Property<string> CountProperty {
            get {
                return _privateCountProperty;
            }
        }
        public string Count {
            get {
                return CountProperty.GetValue();
            }
            set {
                CountProperty.SetValue(value);
            }
        }
    }
    /// <summary>
    /// The rule text, rewritten from the localization table on every bring-in.
    /// </summary>
    private readonly Property<string> _privateInfoTextProperty = new Property<string>
        ();

    public Property<string> InfoTextProperty
    {
        get {
            return _privateInfoTextProperty;
        }
    }

    public string InfoText
    {
        get {
            return InfoTextProperty.GetValue();
        }
        set {
            InfoTextProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// Filled once while empty and then kept across openings, because the context is shared.
    /// </summary>
    private readonly Collection<RewardContext> _privateRewardList = new Collection<RewardContext>(false);

    public Collection<RewardContext> RewardList
    {
        get {
            return _privateRewardList;
        }
    }
}
