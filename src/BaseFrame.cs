/*
 * Base class for one UI screen. It loads the screen's prefab on Active, attaches it under the main
 * UI and tears it down on DeActive. A non-empty reqPath marks a load in flight, so Active does not
 * start a second load while one is pending. After loading, Init either shows and refreshes the
 * screen or, if DeActive ran meanwhile, releases it at once. Subclasses override InitOnce,
 * InitControl, InitLang, Refresh and DeInit for their own setup and cleanup.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Base frame.单个界面的基本信息抽象
/// </summary>
public class BaseFrame : IFrame
{
    private FrameID frameId;
    private string name;   
    private bool isActived;
    private string reqPath; //正在加载的路径，如果有值，并且不为null，代表正在加载界面，Actived始终为true.
    private GameObject frameObj;
    private bool isInHistory;
    private Hashtable htData = null;
    /// <summary>
    /// Release resets this, so InitOnce runs again after the screen is destroyed and loaded anew.
    /// </summary>
    private bool firstLoad = false;
    private bool isDisabled;
    /// <summary>
    /// SetUILayer changes this, and DeActive sets it back to true.
    /// </summary>
    private bool isUILayer = true;

    public BaseFrame(FrameID frameID, string name, bool isInHistory = true, bool isWWWLoad = true)
    {
        this.frameId = frameID;
        this.name = name;
        this.isInHistory = isInHistory;
        IsWWWLoad = isWWWLoad;
    }

    public FrameID ID {
        get {
            return frameId;
        }
    }

    public virtual string Name {       
        get {
            return name;
        }
    }

    public bool Loaded {
        get {
            // Uses Unity's object truth test, so a destroyed object counts as not loaded.
            return frameObj ? true : false;
        }
    }

    public bool Actived
    {
        get {  
            return isActived;
        }
    }

    public bool IsDisabled {
        get {
            return isDisabled;
        }
    }

    public GameObject FrameObj
    {
        get
        {
            return frameObj;
        }
    }

    public bool IsInHistory
    {
        get
        {
            return isInHistory;
        }
    }

    /// <summary>
    /// The frame that DeActive re-enables; FrameID.None turns this off.
    /// </summary>
    public FrameID DeActiveEnabledFrame
    {
        get;
        set;
    }

    public bool IsUILayer
    {
        get
        {
            return isUILayer;
        }
    }

    public bool IsWWWLoad {
        get;
        private set;
    }

    public Hashtable HTData {
        get {
            return htData;
        }
        set {
            htData = value;
        }
    }

    // 是否有弹出界面声音，默认有
    public virtual bool HasUIOpenAudio
    {
        get
        {
            return true;
        }
    }

    // 是否有关闭界面声音，默认有
    public virtual bool HasUICloseAudio
    {
        get
        {
            return true;
        }
    }

    protected virtual bool IsShowLoadMask {
        get {
            return true;
        }
    }

    public virtual void Load()
    {
        reqPath = "UI/" + Name;        
        // For Name "Shop/ShopFrame", reqPath is "UI/Shop/ShopFrame" and the asset name is
        // "ShopFrame".
        string assetName = Name.Substring(Name.LastIndexOf('/') + 1);
        if (IsWWWLoad) {
            //www
            if (GameSettings.isWWWLoadRes)
            {
                // The loading mask stays up until the load callback hides it.
                MainUIWidget.UI.Root.loadMask.SetActive(true);
                SetLabelValue(MainUIWidget.UI.Root.labLoading, AppPool.Lang.Res_UI_Loading);
                AssetObject aObject = new AssetObject(reqPath, assetName, (assobj) =>
                {
                    MainUIWidget.UI.Root.loadMask.SetActive(false);
                    loadComplete(UnityEngine.Object.Instantiate(assobj.asset) as GameObject);
                }, null, true);
            }
            else
            {
                loadComplete(UnityEngine.Object.Instantiate(Resources.Load(reqPath)) as GameObject);
            }
        } else {  //Resources.Load
            // The Resources path loads and instantiates at once, so loadComplete runs before Load
            // returns.
            loadComplete(UnityEngine.Object.Instantiate( Resources.Load(reqPath)) as GameObject);
        }
    }

    private void loadComplete(GameObject go) {
        // Only a non-null object clears reqPath and is attached; one that ends after the screen
        // already holds an object (a load started again by DeActive and Active) is destroyed.
        if (go && frameObj)
        {
            UnityEngine.Object.Destroy(go);
        }
        else if (go)
        {
            reqPath = string.Empty;
            frameObj = go;
            MainUIWidget.UI.AttachUIObj(frameObj);
            // InitOnce runs only on the first load since creation or the last Release, before
            // Init, which runs on every load.
            if (!firstLoad)
            {
                firstLoad = true;
                InitOnce();
            }
            Init();
        }
    }
   
    /// <summary>
    /// 销毁当前界面，释放界面持有的资源，不用处理IFrame的信息.
    /// </summary>
    public virtual void Release() {
        if (!string.IsNullOrEmpty(reqPath))
        {
            reqPath = string.Empty;
        }

        if (frameObj)
        {
            // DeInit runs before Destroy so subclasses can unbind while the object still exists.
            DeInit();
            UnityEngine.Object.Destroy(frameObj);
            frameObj = null;
            firstLoad = false;
        }
    }

    public virtual void InitOnce() { }

    /// <summary>
    /// 对Actived做检查，如果为false，则自动调用DeActive()，否则同步数据.Init主要界面在逻辑处理后，重复进入时需要刷新界面的情况
    /// </summary>
    public virtual void Init()
    {
        // A screen deactivated while its load was pending is released here instead of shown.
        if (Actived)
        {
            if (FrameObj)
            {
                NGUITools.SetActive(FrameObj, true);
                InitControl();
                InitLang();
                Refresh();
            }
        }
        else
        {
            DeActive();
        }
    }

    public virtual void InitLang() { }

    ///init需要动态绑定的控件       
    public virtual void InitControl() {}

    ///释放绑定的界面资源
    public virtual void DeInit() {              
    }

    ///激活界面
    public virtual void Active() {
        isActived = true;
        if (FrameObj)
        {
            NGUITools.SetActive(FrameObj, true);
            Refresh();
        }
        else {
            if(string.IsNullOrEmpty(reqPath)) //如果在加载过程中，不再执行Load();
                Load();
        }
    }

    ///释放界面关联资源， 同时释放界面资源。
    /// 注意：不同的界面可能需要不同的读取路径
    public virtual void DeActive() {
        // Resets the disabled and layer flags so the next open starts from defaults, then frees
        // the object.
        isActived = false;
        isDisabled = false;
        isUILayer = true; //每次打开新界面，默认在UI层
        Release();

        // Re-enables the named frame only when one is set and the main UI exists.
        if (DeActiveEnabledFrame != FrameID.None && MainUIWidget.UI != null) {
            IFrame eframe = MainUIWidget.UI.GetFrame(DeActiveEnabledFrame);
            if(eframe != null)
                eframe.SetEnabled();
        }       
    }

    public virtual void SetDisable() {
        // Hides the screen without releasing it; the flag is kept even when nothing is loaded.
        isDisabled = true;
        if (frameObj) {
            frameObj.SetActive(false);
        }
    }

    public virtual void SetEnabled() {
        isDisabled = false;
        if (frameObj) {
            frameObj.SetActive(true);
        }
    }

    public virtual void SetUILayer(bool isuilayer) {
        isUILayer = isuilayer;
        if (frameObj){
            if(isuilayer)
                NGUITools.SetLayer(frameObj, LayerMask.NameToLayer("UI"));
            else
                NGUITools.SetLayer(frameObj, LayerMask.NameToLayer("Default"));
        }
    }

    private void IncreasePanelDepth() {
    }

    private void SubtractPanelDepth() {
    }

    public virtual void Refresh() {
    }
    
    public virtual void Update() {}
    
    public virtual void LateUpdate() {}

    public virtual void OnApplicationFocus() { }
    public virtual void OnApplicationPause() { }

    /// <summary>
    /// 区分static的操作.
    /// </summary>
   public virtual void SetLabelValue(UILabel lab, string value) {
       // Instance wrapper over the static LabelValue, which ignores a null label.
       LabelValue(lab, value);
    }

    public static void LabelValue(UILabel lab, string value) {
        if(lab != null)
            lab.text = value;
    }
}
