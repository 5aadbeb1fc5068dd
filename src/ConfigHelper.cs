/*
 * Keeps loaded config tables in memory and hands out their records. Create<T>(bool) asks
 * getDataConfig for the table text, parses it as a JSON array and builds one record per row
 * through Create<T>(IDictionary) and getValue. It then stores the records under the type's
 * FullName, keyed by UniqueID. The Select overloads read only that shared dictionary, so a type
 * has to be created, and in WWW mode its asset callback has to have run, before lookups find it.
 * Initilize empties every table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.IO;

/// <summary>
/// 配置辅助类, 主要实现将JSON转成实体对象集合
/// </summary>
public class ConfigHelper:BaseObject 
{
    /// <summary>
    /// 数据对象集合
    /// </summary>
    private Dictionary<string, Dictionary<int, object>> _configData = new Dictionary<string, Dictionary<int, object>>();
    /// <summary>
    /// 初始化
    /// </summary>
    public ConfigHelper() { }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Initilize()
    {
        // After clearing, every type counts as unloaded, so Create<T> will read its table again.
        this._configData.Clear();
    }
    /// <summary>
    /// 根据ID按类型获取配置对象
    /// </summary>
    /// <typeparam name="T">类型</typeparam>
    /// <param name="id">ID</param>
    /// <returns>配置对象</returns>
    public T Select<T>(int id) where T : IObject, new()
    {
        Type type = typeof(T);
        // A missing table and a missing ID both log an error and return default(T), which is null
        // for class records.
        T result = default(T);
        if (this._configData.ContainsKey(type.FullName))
        {
            //获取类型的字典
            Dictionary<int, object> objdic = this._configData[type.FullName];
            if (objdic.ContainsKey(id))
            {
                result = (T)objdic[id];
            }
            else
            {
                //找不到这个类型中的数据
                DebugLog.WriteLog(FlagsLogType.Error, string.Format("未找到Config数据库中的数据表[{0}] ID:[{1}]数据。", type.FullName, id));
            }
        }
        else
        {
            //找不到这个类型
            DebugLog.WriteLog(FlagsLogType.Error, string.Format("未找到Config数据库中的数据表[{0}] ID:[{1}]数据。", type.FullName, id));
        }
        return result;
    }

    /// <summary>
    /// Returns an empty list when the type has no table yet, and never returns null.
    /// </summary>
    public List<T> Select<T>() 
    {
        Type type = typeof(T);
        List<T> resultList = new List<T>();
        if (this._configData.ContainsKey(type.FullName))
        {
            foreach (KeyValuePair<int, object> o in this._configData[type.FullName])
            {
                resultList.Add((T)o.Value);
            }
        }
        return resultList;
    }

    /// <summary>
    /// The predicate sees every record of the type, and only records for which it returns true are
    /// kept. An unloaded type gives an empty list.
    /// </summary>
    public List<T> Select<T>(Func<T,bool> func) 
    {
        Type type = typeof(T);
        List<T> goalList = new List<T>();
        if (this._configData.ContainsKey(type.FullName))
        {

            foreach (KeyValuePair<int, object> o in this._configData[type.FullName])
            {
                if (func((T)o.Value))
                {
                    goalList.Add((T)o.Value);
                }
            }
        }
        return goalList;
    }
    /// <summary>
    /// 根据JSONArray创建实体对象
    /// </summary>
    /// <typeparam name="T">类型</typeparam>
    /// <param name="isMultLang">是否多语言</param>
    public void Create<T>(bool isMultLang) where T : IObject, new()
    {
        T t = default(T);
        Type type = typeof(T);
        try
        {
            // A type that already has a table is skipped, so calling this twice neither reloads
            // nor duplicates it.
            if (!this._configData.ContainsKey(type.FullName))
            {
                Dictionary<int, object> objdic = new Dictionary<int, object>();
                // The callback runs when getDataConfig delivers the text, which can be after this
                // method has returned. The table is stored only at that point.
                this.getDataConfig<T>((string config) => {
                    var objArr = StaticExpansion.JsonDeserialize<object[]>(config);
                    foreach (IDictionary itemT in objArr)
                    {
                        t = this.Create<T>(itemT);
                        // Dictionary.Add throws if two rows share a UniqueID.
                        objdic.Add(t.UniqueID, t);
                    }
                    this._configData.Add(type.FullName, objdic);

                    if (GameSettings.isWWWLoadRes)
                    {
                        // Each loaded table lowers the shared pending count by one. When it
                        // reaches zero, "ConfigInitComplete" is dispatched once for the whole set.
                        if (--ConfigDataPool.leftCreateNum <= 0)
                        {
                            AppPool.Dispatch("ConfigInitComplete", new object[0]);
                        }
                    }
                }, isMultLang);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(string.Format("数据模板[{0}]解析错误=>{1}。{2}", type.FullName, ex.Message, t.UniqueID));
            DebugLog.WriteLog(FlagsLogType.Error, string.Format("数据模板[{0}]解析错误=>{1}。{2}", type.FullName, ex.Message, t.UniqueID));
        }
    }
    /// <summary>
    /// 实体化对象
    /// </summary>
    /// <typeparam name="T">类型</typeparam>
    /// <param name="data">数据</param>
    /// <returns>对象</returns>
    public T Create<T>(IDictionary data) where T : IObject, new()
    {
        T instance = new T();
        Type type = typeof(T);
        // Only public members are set, and only when the row has a key with exactly that member's
        // name. Members with no matching key keep their defaults from new T().
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo fi in fields)
        {
            if (data.Contains(fi.Name))
            {
                // Every cell is passed to getValue as text, whatever JSON type it had.
                fi.SetValue(instance, this.getValue(fi.FieldType, fi.Name, data[fi.Name].ToString(), type));
            }
        }
        PropertyInfo[] properties = type.GetProperties();
        foreach (PropertyInfo pi in properties)
        {
            if (data.Contains(pi.Name))
            {
                pi.SetValue(instance, this.getValue(pi.PropertyType, pi.Name, data[pi.Name].ToString(), type), null);
            }
        }
        return instance;
    }
    /// <summary>
    /// 获取对象数据转换后的值
    /// </summary>
    /// <param name="type">值类型</param>
    /// <param name="key">键</param>
    /// <param name="value">值</param>
    /// <param name="objectType">对象类型</param>
    /// <returns>对象</returns>
    private object getValue(Type type, string key, string value, Type objectType)
    {
        object result = null;
        object v = null;
        try
        {
            v = value;
            if (v == null)
            {
                return null;
            }
            else
            {
                v = v.ToString();
                // Booleans are read as integers first, so "1" becomes true and "0" becomes false.
                // Text such as "true" fails the int parse, and getValue returns null.
                if (typeof(bool) == type)
                {
                    v = Convert.ToInt32(v);
                }
                else if (typeof(string[]) == type)
                {
                    // An empty cell gives an empty string[] rather than one empty element.
                    if (v.ToString() == "")
                    {
                        v = new string[] { };
                    }
                    else
                    {
                        v = v.ToString().Split(',');
                    }
                }
                else if (typeof(int[]) == type)
                {
                    v = StringHelper.SplitToArr<int>(v.ToString(), ',');
                }
                else if (typeof(byte[]) == type)
                {
                    v = StringHelper.SplitToArr<byte>(v.ToString(), ',');
                }
                else if (typeof(float[]) == type)
                {
                    v = StringHelper.SplitToArr<float>(v.ToString(), ',');
                }
                else if (typeof(Vector2) == type)
                {
                    // For example, "1.5,2" gives (1.5, 2). "3" has fewer than two numbers and
                    // gives Vector2.zero. Extra numbers are ignored.
                    float[] arr = StringHelper.SplitToArr<float>(v.ToString(), ',');
                    if (arr.Length < 2)
                    {
                        v = Vector2.zero;
                    }
                    else
                    {
                        v = new Vector2(arr[0], arr[1]);
                    }
                }
                else if (typeof(Vector3) == type)
                {
                    float[] arr = StringHelper.SplitToArr<float>(v.ToString(), ',');
                    if (arr.Length < 3)
                    {
                        v = Vector3.zero;
                    }
                    else
                    {
                        v = new Vector3(arr[0], arr[1], arr[2]);
                    }
                }
            }
            // Arrays and vectors already have the target type, so ChangeType returns them as they
            // are. Scalars are converted from their text.
            result = Convert.ChangeType(v, type);
        }
        catch (Exception)
        {
            // Any conversion failure gives null instead of throwing to the caller.
            result = null;
        }
        return result;
    }
    protected virtual void getDataConfig<T>(Action<string> callback, bool isMultLang) where T : new()
    {
        string configTypeName = typeof(T).Name;
        // A multilingual table loads the resource named after the type, followed by "_" and
        // LangChoose.LangType.
        if (isMultLang)
        {
            configTypeName = configTypeName + "_" + LangChoose.LangType;
        }

        // Outside WWW mode nothing is loaded here and callback never runs, so the type gets no
        // table unless a subclass overrides this.
        if (GameSettings.isWWWLoadRes)
        {
            Action<AssetObject> success = (AssetObject assobj) =>
            {
                // The loaded asset's text is what Create<T>(bool) parses as the JSON array.
                callback(assobj.asset.ToString());
            };

            AssetObject configRes = new AssetObject(Settings.DATA_CONFIG + "/" + configTypeName, configTypeName, success, null, true);
        }
    }
}
