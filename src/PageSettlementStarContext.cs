using System;
using EZData;
using UnityEngine;

/// <summary>
/// NData binding context for the stage-clear star panel; each value is a Property so bound NGUI
/// widgets refresh when it is set.
/// </summary>
public class PageSettlementStarContext : Context
{
		/// <summary>
		/// Drives visibility of the star panel; set true when the page starts and false when
		/// handing off to the experience page.
		/// </summary>
		private readonly Property<bool> _privateShowSettlementStarProperty = new Property<bool>();

		/// <summary>
		/// Sprite names for the three small stars beside the task list, "star01" when earned and
		/// "star02" when not.
		/// </summary>
		private readonly Property<string> _privateSettlementStar1Property = new Property<string>();

		private readonly Property<string> _privateSettlementStar2Property = new Property<string>();

		private readonly Property<string> _privateSettlementStar3Property = new Property<string>();

		/// <summary>
		/// Sprite names for the three large animated stars, filled in order of how many tasks were
		/// met rather than which ones.
		/// </summary>
		private readonly Property<string> _privateSettlementBigStar1Property = new Property<string>();

		private readonly Property<string> _privateSettlementBigStar2Property = new Property<string>();

		private readonly Property<string> _privateSettlementBigStar3Property = new Property<string>();

		/// <summary>
		/// Text of the three star conditions, copied from StarCondision when the settlement data
		/// arrives.
		/// </summary>
		private readonly Property<string> _privateStarTask1Property = new Property<string>();

		private readonly Property<string> _privateStarTask2Property = new Property<string>();

		private readonly Property<string> _privateStarTask3Property = new Property<string>();

		/// <summary>
		/// Label colours for the three conditions, green when met and white when not.
		/// </summary>
		private readonly Property<Color> _privateTaskColor1Property = new Property<Color>();

		private readonly Property<Color> _privateTaskColor2Property = new Property<Color>();

		private readonly Property<Color> _privateTaskColor3Property = new Property<Color>();

		/// <summary>
		/// Localized clear-time line, formatted once in Start from the player's recorded time.
		/// </summary>
		private readonly Property<string> _privatePassTimeProperty = new Property<string>();

		/// <summary>
		///Settlement star ？的 Property
		/// </summary>
		public Property<bool> ShowSettlementStarProperty
		{
			get
			{
				return _privateShowSettlementStarProperty;
			}
		}

		/// <summary>
		///Settlement star ？
		/// </summary>
		public bool ShowSettlementStar
		{
			get
			{
				return this.ShowSettlementStarProperty.GetValue();
			}
			set
			{
				this.ShowSettlementStarProperty.SetValue(value);
			}
		}

		/// <summary>
		///Settlement star1 的 Property
		/// </summary>
		public Property<string> SettlementStar1Property
		{
			get
			{
				return _privateSettlementStar1Property;
			}
		}

		/// <summary>
		///Settlement star1
		/// </summary>
		public string SettlementStar1
		{
			get
			{
				return this.SettlementStar1Property.GetValue();
			}
			set
			{
				this.SettlementStar1Property.SetValue(value);
			}
		}

		/// <summary>
		///Settlement star2 的 Property
		/// </summary>
		public Property<string> SettlementStar2Property
		{
			get
			{
				return _privateSettlementStar2Property;
			}
		}

		/// <summary>
		///Settlement star2
		/// </summary>
		public string SettlementStar2
		{
			get
			{
				return this.SettlementStar2Property.GetValue();
			}
			set
			{
				this.SettlementStar2Property.SetValue(value);
			}
		}

		/// <summary>
		///Settlement star3 的 Property
		/// </summary>
		public Property<string> SettlementStar3Property
		{
			get
			{
				return _privateSettlementStar3Property;
			}
		}

		/// <summary>
		///Settlement star3
		/// </summary>
		public string SettlementStar3
		{
			get
			{
				return this.SettlementStar3Property.GetValue();
			}
			set
			{
				this.SettlementStar3Property.SetValue(value);
			}
		}

		/// <summary>
		///Settlement big star1 的 Property
		/// </summary>
		public Property<string> SettlementBigStar1Property
		{
			get
			{
				return _privateSettlementBigStar1Property;
			}
		}

		/// <summary>
		///Settlement big star1
		/// </summary>
		public string SettlementBigStar1
		{
			get
			{
				return this.SettlementBigStar1Property.GetValue();
			}
			set
			{
				this.SettlementBigStar1Property.SetValue(value);
			}
		}

		/// <summary>
		///Settlement big star2 的 Property
		/// </summary>
		public Property<string> SettlementBigStar2Property
		{
			get
			{
				return _privateSettlementBigStar2Property;
			}
		}

		/// <summary>
		///Settlement big star2
		/// </summary>
		public string SettlementBigStar2
		{
			get
			{
				return this.SettlementBigStar2Property.GetValue();
			}
			set
			{
				this.SettlementBigStar2Property.SetValue(value);
			}
		}

		/// <summary>
		///Settlement big star3 的 Property
		/// </summary>
		public Property<string> SettlementBigStar3Property
		{
			get
			{
				return _privateSettlementBigStar3Property;
			}
		}

		/// <summary>
		///Settlement big star3
		/// </summary>
		public string SettlementBigStar3
		{
			get
			{
				return this.SettlementBigStar3Property.GetValue();
			}
			set
			{
				this.SettlementBigStar3Property.SetValue(value);
			}
		}

		/// <summary>
		///Star task1 的 Property
		/// </summary>
		public Property<string> StarTask1Property
		{
			get
			{
				return _privateStarTask1Property;
			}
		}

		/// <summary>
		///Star task1
		/// </summary>
		public string StarTask1
		{
			get
			{
				return this.StarTask1Property.GetValue();
			}
			set
			{
				this.StarTask1Property.SetValue(value);
			}
		}

		/// <summary>
		///Star task2 的 Property
		/// </summary>
		public Property<string> StarTask2Property
		{
			get
			{
				return _privateStarTask2Property;
			}
		}

		/// <summary>
		///Star task2
		/// </summary>
		public string StarTask2
		{
			get
			{
				return this.StarTask2Property.GetValue();
			}
			set
			{
				this.StarTask2Property.SetValue(value);
			}
		}

		/// <summary>
		///Star task3 的 Property
		/// </summary>
		public Property<string> StarTask3Property
		{
			get
			{
				return _privateStarTask3Property;
			}
		}

		/// <summary>
		///Star task3
		/// </summary>
		public string StarTask3
		{
			get
			{
				return this.StarTask3Property.GetValue();
			}
			set
			{
				this.StarTask3Property.SetValue(value);
			}
		}

		/// <summary>
		///Task color1 的 Property
		/// </summary>
		public Property<Color> TaskColor1Property
		{
			get
			{
				return _privateTaskColor1Property;
			}
		}

		/// <summary>
		///Task color1
		/// </summary>
		public Color TaskColor1
		{
			get
			{
				return this.TaskColor1Property.GetValue();
			}
			set
			{
				this.TaskColor1Property.SetValue(value);
			}
		}

		/// <summary>
		///Task color2 的 Property
		/// </summary>
		public Property<Color> TaskColor2Property
		{
			get
			{
				return _privateTaskColor2Property;
			}
		}

		/// <summary>
		///Task color2
		/// </summary>
		public Color TaskColor2
		{
			get
			{
				return this.TaskColor2Property.GetValue();
			}
			set
			{
				this.TaskColor2Property.SetValue(value);
			}
		}

		/// <summary>
		///Task color3 的 Property
		/// </summary>
		public Property<Color> TaskColor3Property
		{
			get
			{
				return _privateTaskColor3Property;
			}
		}

		/// <summary>
		///Task color3
		/// </summary>
		public Color TaskColor3
		{
			get
			{
				return this.TaskColor3Property.GetValue();
			}
			set
			{
				this.TaskColor3Property.SetValue(value);
			}
		}

		/// <summary>
		///Pass time 的 Property
		/// </summary>
		public Property<string> PassTimeProperty
		{
			get
			{
				return _privatePassTimeProperty;
			}
		}

		/// <summary>
		///Pass time
		/// </summary>
		public string PassTime
		{
			get
			{
				return this.PassTimeProperty.GetValue();
			}
			set
			{
				this.PassTimeProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Hides the star panel and opens the experience settlement page under the 2D UI camera.
		/// The asset is unloaded right after Instantiate, so the clone must be made first.
		/// </summary>
		public void ComeInSettlementExp()
		{
			this.ShowSettlementStar = false;
			object loadObj = MonoSingleton<ResourceManager>.instance.Load("UI/PageSettlementExp", typeof(GameObject), false, false);
			
			var createObj = UnityEngine.Object.Instantiate(loadObj as GameObject, Vector3.zero, (loadObj as GameObject).transform.rotation) as GameObject;
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageSettlementExp");
			// Reset position and scale after reparenting so the page sits centred at unit scale
			// under the camera.
			createObj.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
			createObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			createObj.transform.localScale = new Vector3(1f, 1f, 1f);
		}
}
