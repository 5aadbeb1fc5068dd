/*
 * Writes an unsigned amount into the UILabel on the same object. The amount is shortened by
 * thousands, with a K, M, B or T suffix, until its decimal length fits within digits.
 */
using UnityEngine;

/// <summary>
/// 金额标签: 千分位显示, 超过digits位时以K/M/B缩写
/// </summary>
public class LabelMoney : MonoBehaviour
{
    private static readonly string[] UNITS = { "", "K", "M", "B", "T" };

    public ELabelMoneyType moneyType = ELabelMoneyType.Money;
    public int digits = 6;

    private UILabel _label;

    public UILabel label
    {
        get
        {
            if (_label == null)
                _label = GetComponent<UILabel>();
            return _label;
        }
    }

    /// <summary>
    /// 最近一次SetValue的数值
    /// </summary>
    public ulong Value
    {
        get;
        private set;
    }

    public string TextValue
    {
        get { return label.text; }
        set { label.text = value; }
    }

    public void SetValue(ulong value)
    {
        SetValue(value, moneyType, digits);
    }

    /// <summary>
    /// Stores the value, type and digits, so the one-argument overload later reuses the same type
    /// and digits.
    /// </summary>
    public void SetValue(ulong value, ELabelMoneyType type, int digits)
    {
        Value = value;
        moneyType = type;
        this.digits = digits;
        int unit = 0;
        // For example, 1234567 with digits 6 has 7 characters, so it becomes 1234 with unit K and
        // then stops, giving ToMoney(1234) + "K". The division truncates. A digits value of 0 or
        // less skips shortening, and the suffix stops at T.
        while (digits > 0 && unit < UNITS.Length - 1 && value.ToString().Length > digits)
        {
            value /= 1000;
            unit++;
        }
        label.text = value.ToMoney() + UNITS[unit];
    }
}
