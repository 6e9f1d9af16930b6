/*
 * Bindable context for one face icon that, when clicked, hands its Icon string to the chat view
 * selected by chatPos.
 */
using EZData;

public class FaceItem : Context
{
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public string iconTag;
    public ChatPostion chatPos;

    public Property<string> IconProperty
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

    public void OnClickFace()
    {
        // Passes only the Icon value, not the item itself.
        MonoSingleton<UserChatMgr>.instance.getChatView(this.chatPos).OnClickFace(this.Icon);
    }
}
