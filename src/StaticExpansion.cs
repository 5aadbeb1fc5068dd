global using Nuof1Tools;
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using LitJson;

namespace Nuof1Tools
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class StaticExpansion
    {
        /// <summary>
        /// 金额显示(千分位)
        /// </summary>
        public static string ToMoney(this int money)
        {
            return money.ToString("#,0");
        }

        public static string ToMoney(this long money)
        {
            return money.ToString("#,0");
        }

        public static string ToMoney(this ulong money)
        {
            return money.ToString("#,0");
        }

        /// <summary>
        /// UTC秒数转为本地时间
        /// </summary>
        public static DateTime Utc2DateTime(this int utcSecond)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(utcSecond).ToLocalTime();
        }

        /// <summary>
        /// 解析JSON: 对象为IDictionary(Hashtable), 数组为object[]
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            return (T)toObject(JsonMapper.ToObject(json));
        }

        private static object toObject(JsonData data)
        {
            if (data == null)
                return null;
            if (data.IsArray)
            {
                object[] arr = new object[data.Count];
                for (int i = 0; i < data.Count; i++)
                {
                    arr[i] = toObject(data[i]);
                }
                return arr;
            }
            if (data.IsObject)
            {
                Hashtable table = new Hashtable();
                foreach (string key in data.Keys)
                {
                    table[key] = toObject(data[key]);
                }
                return table;
            }
            if (data.IsString)
                return (string)data;
            if (data.IsBoolean)
                return (bool)data;
            if (data.IsInt)
                return (int)data;
            if (data.IsLong)
                return (long)data;
            if (data.IsDouble)
                return (double)data;
            return null;
        }

        /// <summary>
        /// 解压文本(Base64编码的GZip数据)
        /// </summary>
        public static string DecompressText(this string text)
        {
            byte[] bytes = Convert.FromBase64String(text);
            using (GZipStream zip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
