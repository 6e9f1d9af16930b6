/*
 * Row data for one entry of the reward record list, with three bindable text fields: user name,
 * prize text and a prize number. PageBaccarat builds these rows from the "userName" and "item"
 * values of win records and writes them into BaccaratContent.RewardRecordList.
 */
using UnityEngine;
using EZData;
public class BJLRewardRcordInfor :BaseUnitContext
{
    public Property<string> UserNameProperty
    {
        get
        {
            return _privateUserNameProperty;
        }
    }
    public string UserName
    {
        get
        {
            return UserNameProperty.GetValue();
        }
        set
        {
            UserNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateUserNameProperty = new Property<string>();

    public Property<string> GoodNameProperty
    {
        get
        {
            return _privateGoodNameProperty;
        }
    }
    public string GoodName
    {
        get
        {
            return GoodNameProperty.GetValue();
        }
        set
        {
            GoodNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateGoodNameProperty = new Property<string>();
    public Property<string> GoodNumberProperty
    {
        get
        {
            return _privateGoodNumberProperty;
        }
    }
    public string GoodNumber
    {
        get
        {
            return GoodNumberProperty.GetValue();
        }
        set
        {
            GoodNumberProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateGoodNumberProperty = new Property<string>();



    public override void Copy(BaseUnitContext source)
    {
        // The cast means a source of any other BaseUnitContext type throws InvalidCastException.
        // The three fields are copied through their setters, so bound views see the change, and
        // then the base context copies its own state.
        BJLRewardRcordInfor _source = (BJLRewardRcordInfor)source;
        this.UserName = _source.UserName;
        this.GoodName = _source.GoodName;
        this.GoodNumber = _source.GoodNumber;
        base.Copy(source);
    }
}
