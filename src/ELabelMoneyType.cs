/// <summary>
/// 金额标签显示的数值类型
/// </summary>
public enum ELabelMoneyType
{
    None,
    Money,
    Diamond,
    Score,
    Fans,
}
