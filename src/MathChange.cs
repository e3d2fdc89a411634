/*
 * Formats a gold total given as a decimal string into a short label with one decimal digit and a
 * unit suffix: k, m, b, t, then aa, ab, ac, ad, ae for each further factor of 1000. Values above
 * 10^30 get the fixed label 999.9ae, and values of 1000 or less come back as plain digits.
 */
using UnityEngine;
using System.Numerics;
using DG.Tweening;
using FairyGUI;

/// <summary>
/// 数值变化类
/// </summary>
public static class MathChange
{
    /// <summary>
    /// 金币数据计算
    /// </summary>
    /// <param name="strTotal">字符串数值</param>
    /// <returns></returns>
    public static string OnChangeGoldNumber(string strTotal)
    {
        // Parse throws on text that isn't an integer; a negative total is logged and then falls
        // through every branch to plain digits.
        BigInteger big = BigInteger.Parse(strTotal);
        if (big<0)
        {
            Debug.Log(strTotal + "<color=red>=====金币单次为  总数==================</color>" + big);
        }
        // Each bound is exclusive, so exactly 1000 prints as 1000 and exactly 1000000 as 1000.0k.
        if (big > BigInteger.Parse("1000000000000000000000000000000"))
        {
            return "999.9ae";
        }
        else if (big > BigInteger.Parse("1000000000000000000000000000"))
        {
            int _ae = big.ToString().Length - ("1000000000000000000000000000".Length - 1);
            return big.ToString().Insert(_ae, ".").Substring(0, _ae + 2) + "ae";
        }
        else if (big > BigInteger.Parse("1000000000000000000000000"))
        {
            int _ad = big.ToString().Length - ("1000000000000000000000000".Length - 1);
            return big.ToString().Insert(_ad, ".").Substring(0, _ad + 2) + "ad";
        }
        else if (big > BigInteger.Parse("1000000000000000000000"))
        {
            int _ac = big.ToString().Length - ("1000000000000000000000".Length - 1);
            return big.ToString().Insert(_ac, ".").Substring(0, _ac + 2) + "ac";
        }
        else if (big > 1000000000000000000)
        {
            int _ab = big.ToString().Length - (1000000000000000000.ToString().Length - 1);
            return big.ToString().Insert(_ab, ".").Substring(0, _ab + 2) + "ab";
        }
        else if (big > 1000000000000000)
        {
            int _aa = big.ToString().Length - (1000000000000000.ToString().Length - 1);
            return big.ToString().Insert(_aa, ".").Substring(0, _aa + 2) + "aa";
        }else if (big > 1000000000000)
        {
            int _t = big.ToString().Length - (1000000000000.ToString().Length - 1);
            return big.ToString().Insert(_t, ".").Substring(0, _t + 2) + "t";
        }
        else if (big > 1000000000)
        {

            int _b = big.ToString().Length - (1000000000.ToString().Length - 1);
            return big.ToString().Insert(_b, ".").Substring(0, _b + 2) + "b";
        }
        else if (big > 1000000)
        {

            int _m = big.ToString().Length - (1000000.ToString().Length - 1);
            return big.ToString().Insert(_m, ".").Substring(0, _m + 2) + "m";
        }
        else if (big > 1000)
        {
            // The digits before the point are the length minus 3, e.g. 12345 has 5 digits, so k =
            // 2, "12.345" is cut to "12.3" and gives 12.3k; the last digit is truncated, not
            // rounded.
            int _k = big.ToString().Length - (1000.ToString().Length - 1);
            return big.ToString().Insert(_k, ".").Substring(0, _k + 2) + "k";
        }
        return big.ToString();
    }
}
