
/// <summary>
/// 窗体管理类(包括活动)
/// </summary>
public class WindowsController : AbsController
{
    private PiggyBankeFrame piggyBanke;
    public WindowsController()
    {
        // Looks up the frame once, when the controller is constructed.
        piggyBanke = UIFrameUtil.GetFrame<PiggyBankeFrame>(FrameID.PiggyBanke);
    }
    /// <summary>
    /// 请求存钱罐累计金额
    /// </summary>
    public void RequestPiggyBankMoney()
    {
        PiggyBankeMoneyRequest_5021 req = new PiggyBankeMoneyRequest_5021()
        {
            roleName = AppPool.GData.RoleName,
            roleId = AppPool.GData.RoleId
        };
        // The request carries the player's role name and id.
        AppPool.HttpGameAction.SendToGameServer(WebProtocol.PiggyBankeMoney_5021, req, 0);
    }
    /// <summary>
    /// 更新存钱罐数据
    /// </summary>
    public void UpdatePiggyBank()
    {
        // The refresh runs only while the window is active, so a closed window is left alone.
        if (piggyBanke.Actived)
        {
            piggyBanke.Refresh();
        }
    }
}
