/*
 * Holds the two strings the god PvP start banner binds to. PlayGodPvpUiAnimation sets TaskTitle to
 * an icon name such as label_mission05 and TaskContent to a localized task text.
 */
using EZData;
using UnityEngine;

public class PlaySceneContext : Context
{
        private readonly Property<string> _privateTaskTitleProperty = new Property<string>();

        private readonly Property<string> _privateTaskContentProperty = new Property<string>();

        /// <summary>
        ///Task title 的 Property
        /// </summary>
        public Property<string> TaskTitleProperty
        {
            // Each getter returns the same readonly Property, so a view bound to it keeps
            // receiving SetValue changes.
            get
            {
                return _privateTaskTitleProperty;
            }
        }

        /// <summary>
        ///Task title
        /// </summary>
        public string TaskTitle
        {
            get
            {
                return this.TaskTitleProperty.GetValue();
            }
            // Writes go through the Property, so views bound to TaskTitleProperty see the new
            // value.
            set
            {
                this.TaskTitleProperty.SetValue(value);
            }
        }

        /// <summary>
        ///Task content 的 Property
        /// </summary>
        public Property<string> TaskContentProperty
        {
            get
            {
                return _privateTaskContentProperty;
            }
        }

        /// <summary>
        ///Task content
        /// </summary>
        public string TaskContent
        {
            get
            {
                return this.TaskContentProperty.GetValue();
            }
            set
            {
                this.TaskContentProperty.SetValue(value);
            }
        }
}
