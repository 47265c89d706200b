/// <summary>
/// 伤害数值
/// </summary>
public enum HurtType
{
    身体受伤,
    头部受伤,
    左手受伤,
    右手受伤,
    腿部受伤
}
