/*
 * Shows one lobby theme tile. Initialize subscribes to three AppPool events (OnDestroy removes
 * them), places the tile in its page's grid, sets the badge and icon, and makes both the tile and
 * its button enter the theme. setIsEnabled picks a locked, level-gated or available state. For an
 * available theme that is not cached, it starts a download shared through ThemeSkinDataPool.
 * LateUpdate moves the progress bar along with the download and calls loadComplete, which after a
 * short delay re-enables the tile and shows its prize.
 */
using UnityEngine;

public class ThemeItem : MonoBehaviour
{
    public UIButton btnOpenTheme;
    public UITexture imgTheme;
    public UIProgressBar loadProgressBar;
    public UILabel labUnLockLevel;
    public LabelMoney labLineMoney;
    public GameObject spMaxIcon;
    public UITexture imgactivity;
    public UISprite spNew;

    private ThemeConfig _config;
    private AssetObject _loadAsset;
    private bool _isLoading = false;

    public void Initialize(ThemePageItem page, ThemeConfig config)
    {
        _config = config;
        AppPool.AddListener("Event_RoleLevel_Change", setIsEnabled);
        AppPool.AddListener("Event_ActivityState_ChangeImg", setActivityImg);
        AppPool.AddListener("Event_UpdateLineMoney", updateLineMoney);
        this.transform.parent = page.gridTheme.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;
        // The name includes the id, e.g. ThemeId 5 gives "ThemeItem5".
        this.name = "ThemeItem" + config.ThemeId;
        this.gameObject.SetActive(true);
        loadProgressBar.gameObject.SetActive(false);
        setIsEnabled(null);
        setActivityImg(null);
        // IsNew 0 hides the badge, 2 uses the hot sprite, and any other non-zero value uses the
        // new sprite.
        spNew.gameObject.SetActive(_config.IsNew != 0);
        if (_config.IsNew == 2) {
            spNew.spriteName = "lobby_hot_01";
        } else {
            spNew.spriteName = "lobby_new_01";
        }
        imgTheme.mainTexture = ThemeResources.GetThemeIcon(config.ThemeIco);
        UIEventListener.Get(gameObject).onClick = delegate (GameObject go) {
            // Clicks are ignored while this theme's asset is still loading.
            if (_isLoading) { return; }
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            AppPool.GetController<LobbyController>().EnterTheme(ThemeId);
        };

        UIEventListener.Get(btnOpenTheme.gameObject).onClick = delegate (GameObject go) {
            if (_isLoading) { return; }
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            AppPool.GetController<LobbyController>().EnterTheme(ThemeId);

        };

    }
    public int ThemeId{
        get{
            return _config.ThemeId;
        }
    }
    public void setIsEnabled(TriggerEventArgs args)
    {
        // A destroyed Unity object compares equal to null, so events arriving after destruction
        // return here.
        if (this == null) {
            return;
        }
		//锁定主题
		if (!_config.IsOpen)
		{
			btnOpenTheme.isEnabled = false;
            labLineMoney.transform.parent.gameObject.SetActive(false);
            labUnLockLevel.transform.parent.gameObject.SetActive(true);
            // A theme that is not open shows "?" instead of an unlock level.
            labUnLockLevel.text = "?";
			return;
		}
		
		//未达到等级
		if (AppPool.GData.Level < _config.OpenMinLevel)
		{
			btnOpenTheme.isEnabled = false;
            labLineMoney.transform.parent.gameObject.SetActive(false);
            labUnLockLevel.transform.parent.gameObject.SetActive(true);
            labUnLockLevel.text = _config.OpenMinLevel.ToString();
			return;
		}
		
		updateLineMoney();
		btnOpenTheme.isEnabled = true;
        labUnLockLevel.transform.parent.gameObject.SetActive(false);
        string _themePath = string.Empty;
        // Type 0 themes load from "Themes/Theme" plus the id (id 5 gives "Themes/Theme5"); every
        // other type loads from "UI/" plus ThemeUIName.
        if(_config.Type == 0){
            _themePath = "Themes/Theme" + _config.ThemeId;
		} else {
            _themePath = "UI/" + _config.ThemeUIName;
		}
        if (!LoadAsset.IsCached(_themePath))
        {
            _isLoading = true;
            // A load already registered for this ThemeId is reused, so calling this again does not
            // create a second AssetObject; a new one is registered just below.
            _loadAsset = ThemeSkinDataPool.GetLoadAsset(ThemeId);
            if (_loadAsset == null)
            {
                _loadAsset = new AssetObject(_themePath, null,
                assobj =>
                {
                    // Both success and failure end in loadComplete, so the tile becomes usable
                    // either way.
                    ThemeSkinDataPool.LoadSuccess();
                    loadComplete();
                },
                assobj =>
                {
                    ThemeSkinDataPool.LoadFailure();
                    loadComplete();
                }, false);
                ThemeSkinDataPool.AddLoadAsset(ThemeId, _loadAsset);
            }
        }
        else {
            // A cached asset needs no download, so the prize shows at once and the bar stays
            // hidden.
            labLineMoney.transform.parent.gameObject.SetActive(true);
            loadProgressBar.gameObject.SetActive(false);
        }
    }

    void setActivityImg(TriggerEventArgs args)
    {
        imgactivity.gameObject.SetActive(false);
        spNew.gameObject.SetActive(_config.IsNew != 0);
        // The first-theme activity wins when it targets this theme, is open and has an image.
        // Otherwise the standings activity is used if it is open, its point equals this ThemeId
        // and it has an image.
        if (ThemeActivityDataPool.GetCurrActivityThemeId == _config.ThemeId && ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.FirstThemeData) && ThemeActivityDataPool.FirstThemeData.activityImage != string.Empty) {
            loadActivityImg(ThemeActivityDataPool.FirstThemeData.activityImage);
        } else if (ThemeActivityDataPool.IsOpen(ThemeActivityDataPool.StandingsActivity) && ThemeActivityDataPool.StandingsActivity.point == _config.ThemeId && ThemeActivityDataPool.StandingsActivity.activityImage != string.Empty) {
            loadActivityImg(ThemeActivityDataPool.StandingsActivity.activityImage);
        }
    }

    void loadActivityImg(string url)
    {
        // The image arrives later, so the callback rechecks that the tile still exists.
        new ImageObject(url, delegate (ImageObject obj) {
            if (this != null) {
                imgactivity.gameObject.SetActive(true);
                imgactivity.mainTexture = obj.texture;
                // The size is capped at 310x100, e.g. 400x80 becomes 310x80. The new badge is
                // hidden so it does not overlap the image.
                imgactivity.width = Mathf.Clamp(obj.texture.width, 0, 310);
                imgactivity.height = Mathf.Clamp(obj.texture.height, 0, 100);
                spNew.gameObject.SetActive(false);
            }
        }, null);
    }

    void updateLineMoney(TriggerEventArgs args = null)
    {
        if (this != null) {
            // The max icon marks the theme whose id equals the top lottery prize's point.
            spMaxIcon.gameObject.SetActive(ThemeId == LotteryDataPool.MaxLotteryPrize.point);
            labLineMoney.SetValue(LotteryDataPool.GetPrizeByThemeId(ThemeId), ELabelMoneyType.Money, 6);
        }
    }

    void loadComplete()
    {
        // The 0.2 second delay lets the bar be seen near full before it is hidden and clicks are
        // accepted again.
        vp_Timer.In(0.2f, () =>
        {
            if (this != null)
            {
                btnOpenTheme.isEnabled = true;
                loadProgressBar.gameObject.SetActive(false);
                labLineMoney.transform.parent.gameObject.SetActive(true);
                _isLoading = false;
                updateLineMoney();
            }
        });
    }

    void LateUpdate()
    {
        if (_isLoading&&_loadAsset != null)
        {
            // The bar appears only when progress is first seen strictly between 0 and 0.2, and the
            // prize label is hidden while it shows.
            if (_loadAsset.Progress>0f&&_loadAsset.Progress < 0.2f)
            {
                loadProgressBar.gameObject.SetActive(true);
                labLineMoney.transform.parent.gameObject.SetActive(false);
            }
            if(loadProgressBar.gameObject.activeSelf) 
                {
                // The Lerp eases the bar toward real progress. At 60 fps the factor is about 0.05,
                // so each frame closes about 5% of the gap.
                loadProgressBar.value = Mathf.Lerp(loadProgressBar.value, _loadAsset.Progress, Time.deltaTime * 3);
                // Past 0.95 the load counts as done, even before progress reaches 1.
                if (loadProgressBar.value > 0.95f)
                {
                    loadComplete();
                }
            }
        }
    }

    void OnDestroy() {
        AppPool.RemoveListener("Event_RoleLevel_Change", setIsEnabled);
        AppPool.RemoveListener("Event_ActivityState_ChangeImg", setActivityImg);
        AppPool.RemoveListener("Event_UpdateLineMoney", updateLineMoney);
    }
}
