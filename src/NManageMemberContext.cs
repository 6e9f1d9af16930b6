/*
 * Holds the bindable state of the member-management page: InnerMemberList, which PageNManageMember
 * fills with one NInnerMemberContext per member whose job is not zero, and an IsInner flag exposed
 * as a Property.
 */
using EZData;

public class NManageMemberContext : Context
{
    public Collection<NInnerMemberContext> InnerMemberList
    {
        get
        {
            return _privateInnerMemberList;
        }
    }

    readonly Collection<NInnerMemberContext>_privateInnerMemberList = new Collection<NInnerMemberContext>(false);

    public Property<bool> IsInnerProperty
    {
        get
        {
            return _privateIsInnerProperty;
        }
    }

    public bool IsInner
    {
        get
        {
            return IsInnerProperty.GetValue();
        }
        set
        {
            IsInnerProperty.SetValue(value);
        }
    }
    readonly Property<bool> _privateIsInnerProperty = new Property<bool>();

    
}
