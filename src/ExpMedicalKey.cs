/// <summary>
/// Field keys for an exp medicine record: the exp amount field at 1.
/// </summary>
public enum ExpMedicalKey
{
    id,
    exp,
}
