/// <summary>
/// Three level kinds numbered 0 to 2 in declared order.
/// </summary>
public enum levelItemType
{
    普通,
    波斯,
    奖励
}
