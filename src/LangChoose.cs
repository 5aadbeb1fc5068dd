/*
 * Keeps the current language code in a static field and offers a popup list for changing it. Start
 * restores the code saved in PlayerPrefs, or the version default, fills the popup from langConfig
 * and then listens for changes. OnChange maps the chosen display name back to a code. Setting
 * LangType saves the code and, when resources load over WWW, loads the matching language JSON. Its
 * Key/Content pairs are written into same-named fields of AppPool.Lang, after which the main UI is
 * refreshed and a change event is dispatched. Initilize, ResetPostion and Destroy manage the
 * single shared instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

/// <summary>
/// 语言切换控制
/// </summary>
public class LangChoose : MonoBehaviour
{
	public UIPopupList listLang;
    public UILabel labLang;
    public UILabel labNoLang;
    private static LangChoose _instance;

	/// <summary>
	/// 记录当前游戏语种
	/// </summary>
	private static string _langType = string.Empty;
    /// <summary>
    /// VN builds default to "VN"; every other version type defaults to "TW".
    /// </summary>
    private static string defaultLang
    {
        get
        {
            if (GameSettings.GameVersionType == EGameVersionType.VN)
                return "VN";
            return "TW";
        }
    }
	public static string LangType
	{
		get {
			// An empty field means no language has been set yet, so the default is reported.
			return _langType == string.Empty ? defaultLang : _langType;
		}
		set{
			// 当设置语言种类，保存本地记录，并初始化赋值
			if (_langType != value) {
				// Reached only when the code changes, so assigning the current code neither saves
				// nor reloads anything.
				_langType = value;
				PlayerPrefs.SetString ("SlotQueenLanguage", value);
				setLang (_langType);
			}
		}
	}
	/// <summary>
	/// 当前可选的语言设置
	/// 注意：列表中要包含可以选择的语言种类，例子格式为： 代码, 显示名 ，每一个代表一种语言, {"TW", "繁体中文"},
	/// </summary>
	public string[,] langConfig = new string[3, 2] {
		{"TW", "繁體中文"},
        {"EN", "English"},
        {"VN", "Tiếng Việt"},
	};

    /// <summary>
    /// The first OnChange call leaves labLang and labNoLang as Start set them; only later calls
    /// switch to labLang.
    /// </summary>
    private bool isInitChange = true;
    void Start()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
		// 初始化默认选择语种
		string loadDefaulLang = PlayerPrefs.GetString ("SlotQueenLanguage", string.Empty);
		// An empty saved value means no choice was ever stored, which also decides which label is
		// shown below.
		LangType = loadDefaulLang == string.Empty ? defaultLang : loadDefaulLang;
		// 设置该类组件的选中对象
        listLang.Clear();
        // Length counts every cell of the 2D array, so 3 rows × 2 columns = 6, halved to 3 rows.
        for (var i = 0; i < langConfig.Length/2; i++)
		{
            listLang.AddItem(langConfig[i, 1]);
            if (LangType == langConfig[i, 0])
                listLang.value = langConfig[i, 1];
		}

        labLang.gameObject.SetActive(loadDefaulLang != string.Empty);
        labNoLang.gameObject.SetActive(loadDefaulLang == string.Empty);
		// 给该组件添加事件，该事件用来选中对象改变之后的执行事件。
		EventDelegate.Add(listLang.onChange, OnChange);


    }
	void OnChange()
	{
		// 当选中对象改变之后，赋值该类的语言
		for (var i = 0; i < (langConfig.Length/2); i++)
		{
            // Matches on the display name in column 1, because the popup holds display names, then
            // stores the code from column 0.
            if (langConfig[i, 1] == listLang.value)
			{
                LangType = langConfig[i, 0];
            }            
		}
        if (!isInitChange)
        {
            labLang.gameObject.SetActive(true);
            labNoLang.gameObject.SetActive(false);
        }
        isInitChange = false;
	}


    /// <summary>
    /// Reparents the shared instance under the main UI root only when it has another parent,
    /// resetting scale and position to the root's origin; does nothing when no instance exists.
    /// </summary>
    public static void ResetPostion()
    {
        if (_instance == null)
            return;
        if (_instance.gameObject.transform.parent != MainUIWidget.UI.Root.transform)
        {
            _instance.gameObject.transform.parent = MainUIWidget.UI.Root.transform;
            _instance.gameObject.transform.localScale = Vector3.one;
            _instance.gameObject.transform.localPosition = Vector3.zero;
        }
    }

	/// <summary>
	/// 初始化选择框
	/// </summary>
	public static void  Initilize()
	{
        // Creates the object only once; the component's own Start then records the instance and
        // loads the language.
        if (_instance == null)
        {
            var obj = Instantiate(Resources.Load("UI/LangChoose")) as GameObject;
            obj.name = "__LangChoose";
            UIFrameUtil.AttachObj(obj);
            _instance = obj.GetComponent<LangChoose>();
            _instance.isInitChange = true;
        }
	}

	/// <summary>
	/// 销毁 语言选择组件。
	/// </summary>
	public static void Destroy()
	{
		if (_instance != null)
			Destroy (_instance.gameObject);
        // Cleared unconditionally, so the next Initilize creates a new instance.
        _instance = null;
	}

	/// <summary>
	/// 加载指定文件夹下的所有语言。
	/// </summary>
	/// <param name='lang'>
	/// Lang.
	/// </param>
	private static void setLang(string lang)
	{
		// 加载对应语言文件
		string langName = "Lang_" + lang;
		// Without WWW loading, nothing is loaded here and AppPool.Lang keeps its current values.
		if (GameSettings.isWWWLoadRes) {
			new AssetObject(Settings.LANG_CONFIG + "/" + langName, langName, (assobj) => {
				setLangValue(assobj.asset.ToString());
			});
		}
    }

    private static void setLangValue(string txt)
    {
        // Expects a JSON array of objects that each contain Key and Content; a missing member
        // throws and the remaining entries are not applied.
        JsonData jd = JsonMapper.ToObject(txt);
        foreach (IDictionary data in jd)
        {
            if (!data.Contains("Key"))
                throw new Exception("文档格式错误, 未包含Key");
            if (!data.Contains("Content"))
                throw new Exception("文档格式错误, 未包含Content");
            string Key = data["Key"].ToString();
            string Content = data["Content"].ToString();
            // Keys are matched by reflection to fields of AppPool.Lang's type; unknown keys are
            // logged and skipped.
            if (AppPool.Lang.GetType().GetField(Key) != null)
                AppPool.Lang.GetType().GetField(Key).SetValue(AppPool.Lang, Content);
            else
                Debug.Log(Key + "未定义");
        }

        if (MainUIWidget.UI != null)
            MainUIWidget.UI.RefreshLang();
        // Listeners such as VersionCheck.changeLang react to this event.
        AppPool.Dispatch("Event_LangChoose_Change");

    }
}
