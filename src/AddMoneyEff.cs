/*
 * Shows each +money and +diamond label only when its value is positive, and hides the effect
 * showTime seconds after the latest Show.
 */
using UnityEngine;

/// <summary>
/// 获得彩金/钻石时的 +数值 特效, 显示一段时间后隐藏
/// </summary>
public class AddMoneyEff : MonoBehaviour
{
    public UILabel labMoney;
    public UILabel labDiamond;
    public float showTime = 2f;

    public void Show(int money, int diamond)
    {
        if (money <= 0 && diamond <= 0)
            return;
        gameObject.SetActive(true);
        labMoney.gameObject.SetActive(money > 0);
        labMoney.text = "+" + money.ToMoney();
        labDiamond.gameObject.SetActive(diamond > 0);
        labDiamond.text = "+" + diamond.ToMoney();
        // Cancelling first makes a repeated Show restart the hide timer rather than hide early.
        CancelInvoke("hide");
        Invoke("hide", showTime);
    }

    private void hide()
    {
        gameObject.SetActive(false);
    }
}
