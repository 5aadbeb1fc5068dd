/*
 * Extension helpers, made visible everywhere by the global using: money strings with thousands
 * separators, Unix seconds to local DateTime, a JSON array to object[] converter, and
 * decompression of Base64 GZip text.
 */
global using Nuof1Tools;
using System;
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
            // "#,0" groups digits by the current culture and drops decimals; with comma grouping,
            // 1234567 becomes "1,234,567" and 0 stays "0".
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
            // Adds the seconds to the Unix epoch in UTC, then converts to the machine's local
            // zone; negative values give dates before 1970.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(utcSecond).ToLocalTime();
        }

        /// <summary>
        /// 解析JSON数组为object[], 每行为JsonData(IDictionary)
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            object[] rows = new object[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                rows[i] = data[i];
            }
            // T must be object[] or a type object[] casts to, such as object or IList, or this
            // cast throws.
            return (T)(object)rows;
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
