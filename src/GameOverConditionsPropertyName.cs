/// <summary>
/// GameOverID is 0, and the keys follow in declaration order.
/// </summary>
public enum GameOverConditionsPropertyName
{
    GameOverID,             //卡牌标识   ID
    ScenceID,               //场景相关   关卡ID
    PassMaxTime,            //过关时间   过关最大时间
    RoleDieInformation,     //死亡信息   
}
