/*
 * Formats an int as a string with a comma before every group of three digits, counted from the
 * right.
 */
using UnityEngine;

public static class IMathf
{
    /// <summary>
    /// 转换数字为每隔三位一个序列
    /// </summary>
    public static string ThousandSeparator(int number)
    {
        int integer = 0;
        string str = number.ToString();                 // 将number转换为字符串

        // 设置默认返还值，如果number位数小于等于3，则返还为当前字符串
        if (str.Length <= 3) return str;
        string str2 = string.Empty;
        // 取出首组的位数
        integer = str.Length % 3;

        for (int i = 0; i < str.Length; ++i)
        {
            str2 += str[i];
            // Example 1234567: the length is 7, so the first group holds 1 digit. A comma follows
            // i=0 and i=3. At i=6, the last digit, none is added, which gives "1,234,567".
            if ((i == integer - 1 && integer != 0) || (((i + 1 - integer) % 3 == 0) && (i != (str.Length - 1))))
                str2 += ",";
        }

        // 返还
        return str2;
    }
}
