/*
 * Drives a bound icon string and the level's time scale from press and release. Pressing sets the
 * icon to the open variant and the scale to 4; releasing restores the plain icon and a scale of 1.
 */
using EZData;

namespace CinemaDirector
{
    public class AnimRateContext : EZData.Context
    {
        public bool isOpen = false;

        /// <summary>
        /// Readonly, so anything bound through IconProperty keeps the same instance that Icon reads
        /// and writes.
        /// </summary>
        readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
        public AnimRateContext()
        {
        }

        public EZData.Property<string> IconProperty
        {
            get
            {
                return this._privateIconProperty;
            }
        }

        public string Icon
        {
            get
            {
                return this.IconProperty.GetValue();
            }
            set
            {
                this.IconProperty.SetValue(value);
            }
        }

        public void OnPress()
        {
            Icon = "button_ani_open";
            // The scale of 4 is applied only when a LevelManager exists.
            if (MonoSingleton<LevelManager>.IsExist())
            {
                MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 4);
            }
        }
        public void OnPressUp()
        {
            Icon = "button_ani";
            // Resets the scale to 1 without checking that a LevelManager exists.
            MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 1);
        }
    }
}
