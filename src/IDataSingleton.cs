/// <summary>
/// Declares a parameterless InitData and a lookup taking a string id and an object propertyName and
/// returning a string; since propertyName is object, any value, enum members included, can be
/// passed without another overload.
/// </summary>
public interface IDataSingleton
{
    void InitData();
    string _GetValueByPropertyName(string id, object propertyName);
}
