/*
 * Runs the login scene's loading sequence. It loads the login UI asset and shows the login frame.
 * After a LoginGameServerComplete event it loads each asset in GameSettings.InitLoadingAssets one
 * after another, then initializes config data and moves to the Lobby scene when ConfigInitComplete
 * arrives. onUpdate feeds the shared progress frame from whichever load is running, using
 * loadIndex, loadedProess and countSize, which the load callbacks keep current. A failed load
 * shows a confirm box whose action restarts that stage.
 */
using UnityEngine;

[AddComponentMenu("Game/Level/Login")]
public sealed class LoginLevel : LevelWidget {
		
		private AssetObject currAssetLoad;
		private AssetObject loginuiAssetLoad;
		private int loadIndex=0;
		private float loadedProess=0;
		private float countSize=0;
		private SceneResLoadFrame loadFrame;
		

		protected override bool AutoLogin {
				get {
						return true;
				}
		}
		void Start ()
		{
			loadFrame=UIFrameUtil.GetFrame<SceneResLoadFrame>(FrameID.SceneResLoad);
			// Registered before any loading starts so neither event is missed; both are removed in
			// OnDestroy.
			AppPool.AddListener ("LoginGameServerComplete", LoginComplete, true);
			AppPool.AddListener ("ConfigInitComplete", ConfigInitComplete, true);

			LangChoose.ResetPostion();
			GoogleAnalyticsHelper.LogScreen ("資源加載");
			loadLoginUI();
		}

		private void loadLoginUI ()
		{
			loadFrame.Active (false);
			loadFrame.ChangeProgressText (AppPool.Lang.Res_Loading_Login);
			loginuiAssetLoad=new AssetObject ("UI/Login/LoginUI", "LoginUI", delegate(AssetObject assobj) {
				// The frame is activated after a 0.3 second delay; loginuiAssetLoad stays set
				// until then, so onUpdate keeps showing its progress.
				Invoke("loadLoginUIComplete",0.3f);
			}, delegate(AssetObject assobj) {
				Confirm.Show(AppPool.Lang.Res_LoadError,new EventDelegate(delegate {
					loadLoginUI();
				}));
				Debuger.Log ("Load Asset Error!!!!!!");
				GoogleAnalyticsHelper.LogException ("ResLoad:" + assobj.error, false);
			}, true);
		}

		private void loadLoginUIComplete ()
		{
			UIFrameUtil.Active (FrameID.Login);
			loginuiAssetLoad=null;
		}

		void OnDestroy ()
		{
				AppPool.RemoveListener ("LoginGameServerComplete", LoginComplete);
				AppPool.RemoveListener ("ConfigInitComplete", ConfigInitComplete);
		}

		public void LoginComplete (TriggerEventArgs args)
		{
			UIFrameUtil.DeActive (FrameID.Login);
			loadFrame.Active (false);
			startLoadRes ();
			LangChoose.Destroy();
		}

		private void startLoadRes ()
		{
			loadFrame.ChangeProgressText (AppPool.Lang.Res_Loading);

			// All three counters are reset because a failed asset restarts the whole list from the
			// first entry, not from the failed one.
			countSize = 0;
			loadIndex = 0;
			loadedProess = 0;
			// Each entry holds a path at [0] and a size at [1], and the sizes weight the progress
			// bar; the list must have at least one entry, since [0][0] is read directly. Example:
			// sizes 30 and 70 give countSize 100.
			foreach (string[] assetPath in GameSettings.InitLoadingAssets) {
					countSize += float.Parse (assetPath [1]);
			}
			loadAsset (GameSettings.InitLoadingAssets [0][0]);
		}

		private void loadAsset (string assetPath)
		{
			currAssetLoad = new AssetObject (assetPath, null, delegate(AssetObject assobj) {
							// The finished asset's share is added before loadIndex advances, so it
							// uses the weight of the asset just loaded; with sizes 30 and 70, the
							// first completion sets loadedProess to 0.3.
							loadedProess += float.Parse (GameSettings.InitLoadingAssets [loadIndex][1]) / countSize;
							if (loadIndex < GameSettings.InitLoadingAssets.Length - 1) {
									loadIndex++;
									loadAsset (GameSettings.InitLoadingAssets [loadIndex][0]);
							} else {
									loadedProess = 1;
									Invoke ("loadComplete", 0.3f);
							}
					
					}, delegate(AssetObject assobj) {
						Confirm.Show(AppPool.Lang.Res_LoadError,new EventDelegate(delegate {
							startLoadRes();
						}));
						Debuger.Log ("Load Asset Error!!!!!!");
						GoogleAnalyticsHelper.LogException ("ResLoad:" + assobj.error, false);
				},true);
		}

		private void loadComplete ()
		{
				// 资源加载完毕
				AppPool.Dispatch ("ResDownLoadOver");
				Debuger.Log ("Load Asset complete");
				currAssetLoad = null;
				ThemeResources.LoadThemeIcon ();
				ConfigDataPool.InitConfigData ();
		}
    private void ConfigInitComplete(TriggerEventArgs args)
    {
			// GotoScene starts the lobby load; if LoaderLevelHelper already reports done the level
			// is activated at once, otherwise the progress frame is shown again.
			AppPool.CurrentLevel.GotoScene("Lobby",LoadType.BuiltIn);

			if(LoaderLevelHelper.isDone){
				LoaderLevelHelper.ActiveLevel(LevelHelper.LevelActiced);
			}else {
				loadFrame.Active(true);
			}
		}
	
		protected override void onUpdate ()
		{
			if (currAssetLoad != null && loadFrame != null) {
				// Shows the finished share plus the current asset's own progress scaled by its
				// weight. Example: after the 30-size asset of 100, with the 70-size asset half
				// loaded, this gives 0.3 + 0.5 * 70 / 100 = 0.65.
				loadFrame.ChangeProgressValue(loadedProess + currAssetLoad.Progress * float.Parse (GameSettings.InitLoadingAssets [loadIndex][1]) / countSize);
				loadFrame.ChangeProgressText (AppPool.Lang.Res_Loading);				
			} else if (loginuiAssetLoad != null && loadFrame != null) {
				loadFrame.ChangeProgressValue(loginuiAssetLoad.Progress);
				loadFrame.ChangeProgressText (AppPool.Lang.Res_Loading_Login);
			}
		}
}
