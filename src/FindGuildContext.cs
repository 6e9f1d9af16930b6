/*
 * Backs the find-guild popup. GuildName is bound to its input, and the click handlers either send
 * a search request or close the popup through MainPageMgr.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class FindGuildContext : Context {
    private readonly Property<string> _privateGuildNameProperty = new Property<string>();
    public Property<string> GuildNameProperty { get { return _privateGuildNameProperty; } }
    public string GuildName { get { return GuildNameProperty.GetValue(); } set { GuildNameProperty.SetValue(value); } }

        public void OnClickFindGuild()
        {
			// A null or empty name sends nothing and shows a tip. Any other name, even one made
			// only of spaces, is sent as "param" with request 7204, and the popup is closed right
			// after sending.
			if (!string.IsNullOrEmpty (GuildName)) {
					Dictionary<string, object> postData = new Dictionary<string, object> ();
					postData.Add ("param", GuildName);
					MonoSingleton<HttpRequestControl>.instance.SendRequest ("7204", postData);
					MonoSingleton<MainPageMgr>.instance.BringPageFindGuild (false);
			} else {
					MonoSingleton<CommonPageMgr>.instance.BringTextTip ("请输入战队名称！");
			}
        }

        //关闭弹出框
        public void OnClickClosePlane()
        {
                MonoSingleton<MainPageMgr>.instance.BringPageFindGuild(false);
    }

}
