/*
 * Loads a language resource, decompresses its text and reads it as a JSON list of Key/Content
 * pairs. Each Content string is written into the public field of langIns whose name equals its
 * Key. The fields are filled once the loader calls back, not when SetLang returns.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
/// <summary>
/// 语言辅助类
/// </summary>
public static class LangHelper 
{
    /// <summary>
    /// 设置语言, 将文本内容值设置到指定类中
    /// </summary>
    /// <param name="lang">语言</param>
    /// <param name="langIns">存储语言的类</param>
    public static void SetLang(string lang, AbsLang langIns)
    {
        string config_lang_path = Settings.GetResPath(Settings.LANG_CONFIG+"/"+lang);
        string key = LoaderHelper.GenerateKey(LoadObjectType.Text, config_lang_path);

        Loader.LoadText(key, config_lang_path, lang, (string resID, string txt) =>
        {
            txt = txt.DecompressText();
            JsonData config = JsonMapper.ToObject(txt);
            foreach (System.Collections.IDictionary row in config)
            {
                // A row without Key or Content throws, which stops the rows after it from being
                // applied.
                if (!row.Contains("Key"))
                {
                    throw new Exception("文档格式错误, 未包含Key");
                }
                if (!row.Contains("Content"))
                {
                    throw new Exception("文档格式错误, 未包含Content");
                }
                string configKey = row["Key"].ToString();
                string configVal = row["Content"].ToString();
                if (langIns.GetType().GetField(configKey) != null)
                {
                    langIns.GetType().GetField(configKey).SetValue(langIns, configVal);
                }
                else 
                {
                    // Keys with no matching field are only logged and skipped.
                    Debug.Log(configKey + "未定义");
                }
            }
        }, true, true);
    }
}
