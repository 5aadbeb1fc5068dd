/*
 * Decides when to show login announcements and loads their images one after another. Bills and
 * textures go into two parallel queues that the LoginBill frame reads. Bottom-banner data is
 * stored separately and looked up by location type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class BillDataPool {
    /// <summary>
    /// PlayerPrefs key holding the server time at which announcements were last shown.
    /// </summary>
    public const string LastLoginBillTime = "LastLoginBillTime";

    private static LoginBillData[] _loginBillList;
    public static LoginBillData CurrLoginBill = null;

    private static BottonBillData[] _locationBillDataList = null;

    public static Queue<LoginBillData> loginBillQueue = new Queue<LoginBillData>();
    public static Queue<Texture> loginBillImgQueue = new Queue<Texture>();

    public static void UpdateBill(LoginBillData[] data) {
        _loginBillList = data;
        if (_loginBillList != null && _loginBillList.Length > 0) {

            int lastTime = PlayerPrefs.GetInt(LastLoginBillTime, 0);
            // Shows only after the first bill's billing_second has passed. For example, last 1000
            // and now 5000 gives 4000, which exceeds a billing_second of 3600. The time is saved
            // before loading starts, so calls within the interval do nothing.
            if (AppPool.ServerUTCTime - lastTime > _loginBillList[0].billing_second) {
                loginBillQueue.Clear();
                loginBillImgQueue.Clear();

                PlayerPrefs.SetInt(LastLoginBillTime, AppPool.ServerUTCTime);
                LoadLoginBill(0);
            }
        }
    }

    /// <summary>
    /// Each image load starts only after the previous one succeeds or fails. A failed image skips
    /// that bill, so both queues stay aligned. Every success activates the frame again.
    /// </summary>
    public static void LoadLoginBill(int index) {
        if (index <_loginBillList.Length) {
            new ImageObject(_loginBillList[index].billing_logo,
                obj => {
                    loginBillQueue.Enqueue(_loginBillList[index]);
                    loginBillImgQueue.Enqueue(obj.texture);
                    UIFrameUtil.Active(FrameID.LoginBill);
                    LoadLoginBill(++index);
                },
                obj => LoadLoginBill(++index)
				);
        }
    }

    public static void UpdateBottonBillData(BottonBillData[] data) {
        _locationBillDataList = data;
    }
    /// <summary>
    /// Returns the first entry whose type matches the location, or null if there is no data or no
    /// match.
    /// </summary>
    public static BottonBillData GetBillLocationData(EBillLocation loc) {
        if (_locationBillDataList != null) {
            foreach (BottonBillData item in _locationBillDataList)
            {
                if (item.type ==(int) loc) {
                    return item;
                }
            }
        }
        return null;
    }
}
