/*
 * Holds bindable state for a reward view: a HeroAndItemContext reward collection plus TurnNumber,
 * IsCostDiamous and DiamousNumber. Each value is an EZData Property, exposed both directly for UI
 * binding and through a plain get/set wrapper for code.
 */
using EZData;
using UnityEngine;

    public class TuntableRewardContext : Context
    {
        /// <summary>
        /// The false constructor argument is passed to EZData's Collection as given; rows are added
        /// by callers.
        /// </summary>
        private readonly Collection<HeroAndItemContext> _privateRewardList = new Collection<HeroAndItemContext>(false);
        public Collection<HeroAndItemContext> RewardList
        {
            get { return _privateRewardList; }
        }
        private readonly Property<string> _privateTurnNumberProperty = new Property<string>();
        public Property<string> TurnNumberProperty
        {
            get { return _privateTurnNumberProperty; }
        }
        public string TurnNumber
        {
            get { return TurnNumberProperty.GetValue(); }
            set { TurnNumberProperty.SetValue(value); }
        }
        /// <summary>
        /// IsCostDiamous is a flag, while DiamousNumber is kept as a string, so callers format the
        /// amount before setting it.
        /// </summary>
        private readonly Property<bool> _privateIsCostDiamousProperty = new Property<bool>();
        public Property<bool> IsCostDiamousProperty
        {
            get { return _privateIsCostDiamousProperty; }
        }
        public bool IsCostDiamous
        {
            get { return IsCostDiamousProperty.GetValue(); }
            set { IsCostDiamousProperty.SetValue(value); }
        }
        private readonly Property<string> _privateDiamousNumberProperty = new Property<string>();
        public Property<string> DiamousNumberProperty
        {
            get { return _privateDiamousNumberProperty; }
        }
        public string DiamousNumber
        {
            get { return DiamousNumberProperty.GetValue(); }
            set { DiamousNumberProperty.SetValue(value); }
        }

    }
