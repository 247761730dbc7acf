/*
 * Static shortcuts to the RTL converter: Convert passes format value 3 with LTR context off, and
 * MultilineConvert forwards all its arguments to RTLMultiline.Convert.
 */
using UnityEngine;
using System;

public class GKRTL
{
    private const int DEFAULT_NUMBER_FORMAT = 3;

    public GKRTL()
    {
    }

    public static string Convert(string text)
    {
        return RTLService.RTL.Convert(text, (RTLService.RTL.NumberFormat)DEFAULT_NUMBER_FORMAT, false);
    }

    public static int FormatEnglish()
    {
        // Gives the ENGLISH enum value as an int for numberFormat parameters.
        return (int)RTLService.RTL.NumberFormat.ENGLISH;
    }

    public static string MultilineConvert(UILabel label , string originalText , float elementWidth , GUIStyle guiStyle = null , int numberFormat = DEFAULT_NUMBER_FORMAT, bool isLTRContext = false)
    {
        return RTLMultiline.Convert(label,originalText, elementWidth, guiStyle, numberFormat, isLTRContext);
    }
}
