/*
 * Static helpers shared across the UI: an MD5 hex digest, a device id that prefers a network
 * card's physical address, platform and login-type values, URL opening that can close the calling
 * frame, an email check, and money and time formatting.
 */
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 通用方法
/// </summary>
public static class CommonFunc
{
    /// <summary>
    /// 置灰颜色
    /// </summary>
    public static Color GrayColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>
    /// MD5(UTF8), 小写十六进制
    /// </summary>
    public static string MD5Encrypt(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                // "x2" gives two lower-case hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// 设备网卡地址, 无网卡时为设备标识
    /// </summary>
    public static string GetMacAddress()
    {
        try
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Loopback is skipped, and the first interface with a non-empty physical address
                // wins; with none, or on an exception, the device's unique identifier is used.
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                string mac = ni.GetPhysicalAddress().ToString();
                if (mac != string.Empty)
                    return mac;
            }
        }
        catch (Exception ex)
        {
            Debuger.LogWarning("GetMacAddress:" + ex.Message);
        }
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// 运行平台
    /// </summary>
    public static string GetOSType()
    {
        return Application.platform.ToString();
    }

    /// <summary>
    /// 登录类型(登录平台)
    /// </summary>
    public static int GetLoginType()
    {
        return (int)GameSettings.LoginPlatform;
    }

    /// <summary>
    /// 打开网页, from为发起的界面(Begin表示无), 打开后关闭该界面
    /// </summary>
    public static void OpenURL(string url, FrameID from)
    {
        if (string.IsNullOrEmpty(url))
            return;
        Application.OpenURL(url);
        // FrameID.Begin means no calling frame, so nothing is closed.
        if (from != FrameID.Begin)
        {
            UIFrameUtil.DeActive(from);
        }
    }

    public static bool EmailCheck(string email)
    {
        if (string.IsNullOrEmpty(email))
            return false;
        return Regex.IsMatch(email, @"^[\w\.\-+]+@[\w\-]+(\.[\w\-]+)+$");
    }

    /// <summary>
    /// 秒数转为 时:分:秒
    /// </summary>
    public static string SecondToString(int second)
    {
        if (second < 0)
            second = 0;
        // For example, 3725 gives 01:02:05. Negative input shows as 00:00:00, and hours are not
        // wrapped, so 90000 gives 25:00:00.
        return string.Format("{0:00}:{1:00}:{2:00}", second / 3600, second % 3600 / 60, second % 60);
    }

    public static string GetMoneyName(EMoneyType type)
    {
        return type == EMoneyType.Diamond ? AppPool.Lang.Tip_Title_Diamond : AppPool.Lang.Tip_Title_Money;
    }

    public static string GetMoneySpriteName(EMoneyType type)
    {
        return type == EMoneyType.Diamond ? "M_03" : "M_01";
    }

    /// <summary>
    /// 千以上以K显示
    /// </summary>
    public static string GetMoneyK(long money)
    {
        // For example, 1500 gives "1.5K", -2000 gives "-2K" and 1234567 gives "1,234.57K"; values
        // between -999 and 999 use ToMoney.
        if (money >= 1000 || money <= -1000)
            return (money / 1000d).ToString("#,0.##") + "K";
        return money.ToMoney();
    }
}
