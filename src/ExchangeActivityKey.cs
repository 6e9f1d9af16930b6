/// <summary>
/// Field keys for an exchange activity record: condition and count, daily reset and buy limit,
/// rewards, then page-jump and display text and icons.
/// </summary>
public enum ExchangeActivityKey
{
    id,
    signId,
    numId,
    conditionType,
    needNum,
    dailyReset,
    rewards,
    buyLimit,
    taskDesc,
    content,
    pageJump,
    advertisePic,
    signText,
    signIcon,
    buttonText,
}
