/*
 * Holds the world boss page's two bound strings, damage and points, and a method that returns to
 * the main scene.
 */
using EZData;

public class PageWorldBossSettlementContext : Context
{
		private readonly Property<string> _privateHurtNumberProperty = new Property<string>();

		private readonly Property<string> _privateGetPointProperty = new Property<string>();

		/// <summary>
		///Hurt number 的 Property
		/// </summary>
		public Property<string> HurtNumberProperty
		{
			// Returns the same readonly Property on each call, so bindings to it stay valid for
			// the context's life.
			get
			{
				return _privateHurtNumberProperty;
			}
		}

		/// <summary>
		///Hurt number
		/// </summary>
		public string HurtNumber
		{
			get
			{
				return this.HurtNumberProperty.GetValue();
			}
			set
			{
				this.HurtNumberProperty.SetValue(value);
			}
		}

		/// <summary>
		///Get point 的 Property
		/// </summary>
		public Property<string> GetPointProperty
		{
			get
			{
				return _privateGetPointProperty;
			}
		}

		/// <summary>
		///Get point
		/// </summary>
		public string GetPoint
		{
			get
			{
				return this.GetPointProperty.GetValue();
			}
			set
			{
				this.GetPointProperty.SetValue(value);
			}
		}

        /// <summary>
        /// Asks LoadLevelManager to load the MainGUI scene asynchronously; no page state is reset
        /// here.
        /// </summary>
        public void BackLobby()
        {
            MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
        }
}
