/*
 * Lobby scene entry: on Start it opens the lobby frame exclusively, with no exceptions, plus the
 * top bar, returns to the lobby state, and then requests both bills, the notice tip and the
 * buffer; AutoLogin is true.
 */
using UnityEngine;

public class LobbyLevel : LevelWidget {
    protected override void OnPreLoadResource()
    {
       
    }

    private void Start()
    {
        UIFrameUtil.ActiveMonopolize<LobbyFrame> (FrameID.Lobby, new FrameID[0]);
        UIFrameUtil.Active (FrameID.TopBar);
        UIFrameUtil.ReturnLobby ();
        AppPool.GetController<LobbyController>().RequestLoginBill();
		AppPool.GetController<LobbyController> ().RequestShowBill ();
        AppPool.GetController<LobbyController> ().ShowNoticeTip ();
        AppPool.GetController<SystemController>().RequestBuffer();
    }

    private void GotoLoginScene(TriggerEventArgs agrs)
    {
        GotoScene("GameLogin", LoadType.BuiltIn);
    }

    protected override bool AutoLogin
    {
        get { return true; }
    }
}
