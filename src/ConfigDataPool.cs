/*
 * Builds the config helper, registers each configuration table, and passes typed queries on to the
 * helper. InitConfigData must run before any Select, because it creates _helper.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Object = UnityEngine.Object;

public static class ConfigDataPool {
    //将要初始化的配置个数
    public static int leftCreateNum = 4;

    /// <summary>
    /// Picks four rows independently and joins P, C, D and N taken from different random rows.
    /// Random.Range excludes its upper bound, so indexes run from 0 to Count-1. An empty table
    /// makes the indexing throw.
    /// </summary>
    public static string RandomNameFont() {
        var nameFontlist = Select<NameFont>();
        var randomNameText = new StringBuilder();
        var nameFont = nameFontlist[UnityEngine.Random.Range(0, nameFontlist.Count)];
        randomNameText.Append(nameFont.P);
        nameFont = nameFontlist[UnityEngine.Random.Range(0, nameFontlist.Count)];
        randomNameText.Append(nameFont.C);
        nameFont = nameFontlist[UnityEngine.Random.Range(0, nameFontlist.Count)];
        randomNameText.Append(nameFont.D);
        nameFont = nameFontlist[UnityEngine.Random.Range(0, nameFontlist.Count)];
        randomNameText.Append(nameFont.N);
        return randomNameText.ToString();
    }



    public static void InitConfigData() {
        //Create<T>() 参数为true时将创建为“多语种”配置，以便日后扩展
        _helper = new ConfigHelper();
        _helper.Initilize();
		// Set to eight, matching the number of Create calls below.
		leftCreateNum = 8;
        Create<BettingConfig>(false);
        Create<BettingMoneyConfig>(false);
        Create<ThemeConfig>(true);
        Create<HelperConfig>(true);
        Create<AchievementTypeConfig>(true);
        Create<AchievementConfig>(true);
        Create<VipTypeConfig>(true);
        Create<VipConfig>(false);
        // When resources are not loaded through WWW, completion is announced at once; otherwise
        // this method does not send the event.
        if (!GameSettings.isWWWLoadRes){
            AppPool.Dispatch("ConfigInitComplete");
        }
    }
    private static ConfigHelper _helper;

    public static T Select<T>(int id) where T : IObject, new() {
        return _helper.Select<T>(id);
    }

    public static List<T> Select<T>() {
        return _helper.Select<T>();
    }
    public static List<T> Select<T>(Func<T, bool> func) {
        return _helper.Select<T>(func);
    }

    /// <summary>
    /// Filters the full table with LINQ and returns a new list.
    /// </summary>
    public static List<T> SelectWheel<T>(Func<T, bool> predicate) where T : IObject {
        return Select<T>().Where(predicate).ToList();
    }


    /// <summary>
    /// Returns the first match, or default(T) when nothing matches.
    /// </summary>
    public static T SelectWheelOne<T>(Func<T, bool> predicate) where T : IObject {
        List<T> list = SelectWheel<T>(predicate);
        if (list.Count > 0) {
            return list[0];
        }
        return default(T);
    }

    private static void Create<T>(bool isMultLang) where T : IObject, new() {
        _helper.Create<T>(isMultLang);
    }

    private static T Create<T>(IDictionary data) where T : IObject, new() {
        return _helper.Create<T>(data);
    }
}
