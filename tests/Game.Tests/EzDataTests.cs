using EZData;
using UnityEngine;
using Xunit;

[Collection("PlayerLoop")]
public class EzDataTests
{
    [Fact]
    public void PageContextValueIsReadAndCommandRunByPath()
    {
        var context = new LoginContext(null);
        context.OnClickShowNotice(); // the page code sets LoginState to 1
        Assert.Equal(1, context.FindProperty<int>("LoginState", null).GetValue());
        Assert.Equal("1", context.FindProperty<string>("LoginState", null).GetValue());

        ((Command)context.FindCommand("OnClickConfirm", null))();
        Assert.Equal(2, context.LoginState);

        context.NoticeCollection.Add(new NoticeItemCtx());
        ((Command)context.FindCommand("NoticeCollection.0.OnClickExpand", null))();
        Assert.True(context.FindProperty<bool>("NoticeCollection.0.IsOpen", null).GetValue());
    }

    [Fact]
    public void LabelFollowsTheContextAndClickRunsItsCommand()
    {
        var page = new GameObject("PageLogin");
        var hint = new GameObject("state");
        hint.transform.parent = page.transform;
        var label = hint.AddComponent<UILabel>();
        hint.AddComponent<NguiTextBinding>().Path = "LoginState";
        var button = new GameObject("btn_confirm");
        button.transform.parent = page.transform;
        button.AddComponent<NguiOnClickBinding>().Path = "OnClickConfirm";
        var context = new LoginContext(null);
        page.AddComponent<NguiRootContext>().SetContext(context);
        PlayerLoop.RunFrame(0.02f); // bindings bind at Start

        context.OnClickShowNotice();
        Assert.Equal("1", label.text);
        button.SendMessage("OnClick");
        Assert.Equal("2", label.text);
        Object.Destroy(page);
    }
}
