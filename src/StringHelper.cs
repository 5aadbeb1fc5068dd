/*
 * Splits delimited text into an array of any type that Convert.ChangeType can produce from a
 * string.
 */
using System;

/// <summary>
/// 字符串助手类
/// </summary>
public static class StringHelper
{
    /// <summary>
    /// 分割字符串为固定类型的数组
    /// </summary>
    /// <typeparam name="T">类型</typeparam>
    /// <param name="str">原始字符串</param>
    /// <param name="separator">分割符</param>
    /// <returns>数组</returns>
    public static T[] SplitToArr<T>(string str, char separator = ',')
    {
        if (str == string.Empty || str == null)
        {
            // Null or empty input gives an empty array instead of one empty element.
            return new T[0];
        }
        string[] txtBuf = str.Split(separator);
        T[] r = new T[txtBuf.Length];
        for (int i = 0; i < txtBuf.Length; i++)
        {
            // Each piece is converted on its own, so "1,2,3" gives int[] {1, 2, 3}, while an empty
            // piece such as in "1,,3" throws for int.
            r[i] = (T)Convert.ChangeType(txtBuf[i], typeof(T));
        }
        return r;
    }
}
