/*
 * Keeps one persistent Unity component that owns a UI manager and an atlas manager, and passes
 * frame and application lifecycle callbacks on to them. Awake records the instance, keeps the
 * object across scene loads and initializes the UI manager. Until Awake has run, the static UI and
 * UIAtlas accessors return null. Update also polls keyboard chords that exit the game, load scenes
 * additively, jump between tutorial steps and toggle debug output.
 */
using UnityEngine;



public class MainUIWidget : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so UI and UIAtlas return null before the component has woken.
    /// </summary>
    private static MainUIWidget _instance;
    private UIMgr uiMgr = new UIMgr();
    private UIAtlasMgr uiAtlasMgr = new UIAtlasMgr();
    private static GameObject container = null;

    //Singleton Instance
    public static MainUIWidget Instance
    {
        get 
        {
            return _instance;
        }
    }

    public static UIMgr UI
    {
        get
        {
            // Uses Unity's object-to-bool conversion, so a destroyed instance also yields null,
            // not just a missing one.
            if (_instance)
            {
                return _instance.uiMgr;
            }
            else 
            { 
                return null;
            }
        }
    }

    public static UIAtlasMgr UIAtlas
    {
        get
        {
            if (_instance)
            {
                return _instance.uiAtlasMgr;
            }
            else
            {
                return null;
            }
        }
    }
    
    MainUIWidget()
    {
    }

    #region Mono Method
    void Awake()
    {
        _instance = this;
        container = this.gameObject;

        // Keeps this object, and so both managers, alive when a new scene loads.
        DontDestroyOnLoad(container);
        // Must follow the assignment to _instance, because Init reaches the UI manager through the
        // static UI property.
        Init();
    }

    void Start()
    {
     
    }

    void Update()
    {
        // Goes through the static accessor, which depends on Awake having set _instance.
        UI.Update();
        uiAtlasMgr.Update();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AppPool.GetController<SystemController>().ExitGame(true);
        }
        // Both F and B must be held while M, P, S or L is released, and each release loads its
        // scene additively on top of the current one.
        if (Input.GetKey(KeyCode.F) && Input.GetKey(KeyCode.B)) {
            if (Input.GetKeyUp(KeyCode.M)) {
                Application.LoadLevelAdditive("MainMenu");
            }
            if (Input.GetKeyUp(KeyCode.P))
            {
                Application.LoadLevelAdditive("Pay");
            }
            if (Input.GetKeyUp(KeyCode.S))
            {
                Application.LoadLevelAdditive("DialogShare");
            }
            if (Input.GetKeyUp(KeyCode.L))
            {
                Application.LoadLevelAdditive("LogView");
            }
        }
        //新手引导步骤跳转
        if (Input.GetKey(KeyCode.H))
        {
            // While H is held, keypad 0 resets the helper step to 0 and saves it, and keypads 1 to
            // 5 show help steps 1, 11, 21, 31 and 41.
            if (Input.GetKeyUp(KeyCode.Keypad0))
            {
                SystemDataPool.SetCurrHelperStep(0);
                SystemDataPool.SaveHelperProgress();
            }
            if (Input.GetKeyUp(KeyCode.Keypad1))
            {
                AppPool.GetController<SystemController>().ShowHelp(1);
            }
            if (Input.GetKeyUp(KeyCode.Keypad2))
            {
                AppPool.GetController<SystemController>().ShowHelp(11);
            }
            if (Input.GetKeyUp(KeyCode.Keypad3))
            {
                AppPool.GetController<SystemController>().ShowHelp(21);
            }
            if (Input.GetKeyUp(KeyCode.Keypad4))
            {
                AppPool.GetController<SystemController>().ShowHelp(31);
            }
            if (Input.GetKeyUp(KeyCode.Keypad5))
            {
                AppPool.GetController<SystemController>().ShowHelp(41);
            }
        }

        // With D and B held, releasing G flips Debuger.IsScreen, clearing NGUIDebug output when
        // turning it off and logging a marker when turning it on. Releasing F sets IsLogFile to
        // true, and nothing here sets it back.
        if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.B))
        {
            if (Input.GetKeyUp(KeyCode.G))
            {
                Debuger.IsScreen = !Debuger.IsScreen;

                if (!Debuger.IsScreen)
                {
                    NGUIDebug.Clear();
                }
                else
                {
                    NGUIDebug.Log(new object[]{
                        "DebugScreen"});
                }
            }

            if (Input.GetKeyUp(KeyCode.F))
            {
                Debuger.IsLogFile = true;
            }
        }
    }

    void FixedUpdate()
    {
    }

    void LateUpdate()
    {
        UI.LateUpdate();
    }

    void OnApplicationFocus(bool focus)
    {
        UI.OnApplicationFocus();
    }

    void OnApplicationPause(bool pause)
    {
        UI.OnApplicationPause();
    }

    void OnDestroy()
    {
        container = null;

    }

    void OnGUI()
    {
        // Runs on every GUI event, so the version label stays visible in every scene while this
        // object lives.
        GUILayout.Label("Version:" + GameSettings.Version);
    }

    void OnLevelWasLoaded(int level)
    {
    }
    #endregion

    #region Operation Method
    void Init()
    {
        UI.Init();
    }
    #endregion

}
