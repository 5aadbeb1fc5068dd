/// <summary>
/// Google Play服务
/// </summary>
public static class GooglePlayHelper
{
    /// <summary>
    /// 初始化: 没有Google Play结算服务, 支付走FacebookHelper.Pay
    /// </summary>
    public static void Initilize()
    {
        Debuger.Log("GooglePlayHelper: no billing service, payments go through Facebook");
    }
}
