/*
 * Fills one row of the money store from a BuyMoneyItemData entry and wires its buy button.
 * Initialize attaches the cloned row under the list grid, writes the gold, gift and total labels,
 * and chooses at most one of the top or hot badges. It also sets the icon and count for one extra
 * reward and colours the bonus labels for activity entries.
 */
using UnityEngine;

public class BuyMoneyItem : MonoBehaviour
{
    public UILabel labMoney;
    public UILabel labAddedMoney;
    public UILabel labUsd;
    public UILabel labBounsPercent;
    public UILabel labTitlePer;
    public UILabel labTitleBonus;
    public UISprite iconTop;
    public UISprite iconHot;
    public UILabel labTotalMoney;
    public UIButton btnBuy;

    public UILabel labZZLNum;
    public UISprite spZZLIcon;

    /// <summary>
    /// 初始化对象
    /// </summary>
    /// <param name="paretn"></param>
    public void Initialize(GameObject paretn, BuyMoneyItemData data, int index)
    {
        // The local transform is reset after parenting, so the grid alone decides where the row
        // sits.
        this.transform.parent = paretn.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(true);

        this.labMoney.text = data.gold.ToMoney();
        this.labAddedMoney.text = data.gift.ToMoney();
        this.labTotalMoney.text = (data.gold + data.gift).ToMoney();
        this.labUsd.text = "US$" + data.USD;
        // Both badges start hidden, so at most one of them ends up shown.
        this.iconTop.gameObject.SetActive(false);
        this.iconHot.gameObject.SetActive(false);
        // Rows with no bonus hide the label's parent panel. Otherwise index 0 gets the top badge,
        // and any other row with a bonus of 60 or more gets the hot badge; e.g. index 2 with bonus
        // 60 shows hot, while index 0 with bonus 60 shows only top.
        if (data.bonus <= 0)
        {
            this.labBounsPercent.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            this.labBounsPercent.text = data.bonus.ToString();
            this.labBounsPercent.transform.parent.gameObject.SetActive(true);

            if (index == 0)
            {
                this.iconTop.gameObject.SetActive(true);
            }
            else if (data.bonus >= 60)
            {
                this.iconHot.gameObject.SetActive(true);
            }
        }

        // zzl is used before zsl, and rotaryCount overrides either one when positive, e.g. zzl 2
        // and rotaryCount 1 shows "+1" with the wheel_f sprite. The label is hidden when all three
        // are zero.
        int extNum = 0;
        if (data.zzl > 0)
        {
            extNum = data.zzl;
            this.spZZLIcon.spriteName = "wheel_m";
        }
        else if (data.zsl > 0)
        {
            extNum = data.zsl;
            this.spZZLIcon.spriteName = "wheel_d";
        }
        if (data.rotaryCount > 0)
        {
            extNum = data.rotaryCount;
            this.spZZLIcon.spriteName = "wheel_f";
        }
        this.labZZLNum.text = "+" + extNum;
        this.labZZLNum.gameObject.SetActive(extNum > 0);


        // Colours are set in both branches, so every row gets a defined colour whatever its
        // activity value.
        if (data.activity == 1)
        {
            this.labBounsPercent.color = Color.red;
            this.labTitlePer.color = Color.red;
            this.labTitleBonus.color = Color.red;
        }
        else
        {
            this.labBounsPercent.color = Color.white;
            this.labTitlePer.color = Color.white;
            this.labTitleBonus.color = Color.white;
        }

        // Each row pays its own USD amount; the handler keeps a reference to this row's data.
        UIEventListener.Get(this.btnBuy.gameObject).onClick = (go) =>
        {
            FacebookHelper.Pay(data.USD);
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
        };
        BaseFrame.LabelValue(this.btnBuy.GetComponentInChildren<UILabel>(), AppPool.Lang.Comm_Button_Buy);
    }
}
