/*
 * Holds coin purchase offers sorted by bonus, the current purchase activity, piggy-bank values,
 * and a flag that limits the piggy popup to once a day.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class BuyMoneyDataPool {

    public static List<BuyMoneyItemData> buyMoneyItemList=null;
	public static BuyMoneyActivity buyMoneyActivity;

    public static void UpdateBuyList(BuyMoneyResponse_5020 data) {
        buyMoneyItemList = data.list;
		buyMoneyActivity = data.activity;
        // Sorts the response's list in place.
        buyMoneyItemList.Sort((x, y) =>
        {
            //按额度从大到小
            return -x.bonus.CompareTo(y.bonus);
        }
        );
    }

    public static int PiggyBankeMoney;
    public static int PiggyBankeState;

    /// <summary>
    /// Zero means the value has not yet been read from PlayerPrefs.
    /// </summary>
    private static int _popupPigDay = 0;
    public static bool IsToDayPopupPig {
        set {
            // Assigning false changes nothing.
            if (value) {
                _popupPigDay = DateTime.Now.Day;
                PlayerPrefs.SetInt("PopupPigDay", _popupPigDay);
            }
        }
        get {
            if (_popupPigDay == 0) {
                _popupPigDay = PlayerPrefs.GetInt("PopupPigDay", 0);
            }
            // Only the day of the month is stored and compared.
            if (_popupPigDay == DateTime.Now.Day) {
                return true;
            }
            return false;
        }
    }

	/// <summary>
	/// Returns the formatted time left, or null when there is no activity, its etime is 0, or it
	/// has ended.
	/// </summary>
	public static string GetActivityTime(){
		if (buyMoneyActivity!=null && buyMoneyActivity.etime!=0){
			if (buyMoneyActivity.etime >AppPool.ServerUTCTime){
				return CommonFunc.SecondToString (buyMoneyActivity.etime - AppPool.ServerUTCTime);
			}else{
				return null;
			}
		}else{
			return null;
		}
	}

  	public static bool lastPayIsActivity;
}
