/*
 * Converts text for right-to-left display and wraps it to the width of an NGUI label. Convert
 * stores the label in a static field, splits the text into lines, runs each through the RTL
 * converter, reverses its word order and hands it to GetLineTextList. That method measures glyphs
 * through NGUIText's shared state and inserts line breaks. Each wrapped line is reversed back
 * before the lines are joined with newlines. GetLineTextList reads the static label and replaces
 * its bitmapFont, so Convert must set the label first.
 */
using System;
using RTLService;
using System.Text;
using System.Collections;
using UnityEngine;

public class RTLMultiline
{
    private const int DEFAULT_NUMBER_FORMAT = 3;

    private static UILabel textLabel;
    public RTLMultiline()
    {
    }

    public static string Convert(UILabel label,string originalText , float elementWidth , GUIStyle guiStyle = null , int numberFormat = DEFAULT_NUMBER_FORMAT , bool isLTRContext = false)
    {
        try
        {
        // Stored for GetLineTextList, which takes no label parameter.
        textLabel = label;
        if (elementWidth < 4f)
        {
            elementWidth = 4f;
        }
        elementWidth -= 4f;
        Rect r = new Rect(0f, 0f, elementWidth, 300f);
        if (guiStyle == null)
        {
            guiStyle = new GUIStyle();
        }
        string[] separateByLine = SeparateByLine(originalText);
        StringBuilder output = new StringBuilder();
        for (int i = 0; i < separateByLine.Length; i++)
        {
            string converted = RTLService.RTL.Convert(separateByLine[i], (RTLService.RTL.NumberFormat)numberFormat, isLTRContext);
            // For a converted line "w1 w2 w3 w4" the words become "w4 w3 w2 w1" before wrapping;
            // if that wraps as "w4 w3" and "w2 w1", the reversal when appending outputs "w3 w4"
            // then "w1 w2".
            string toWrap = ReverseWords(converted);
            // In LTR context the converted line is wrapped as it is. Each wrapped line is then reversed twice,
            // which leaves the word order unchanged.
            if (isLTRContext)
            {
                toWrap = converted;
            }
            ArrayList wrappedLines = new ArrayList();
            // The wrapping width comes from the label's width, not from elementWidth.
            string[] lineTextList = GetLineTextList(toWrap, true);
            foreach (string wrapped in lineTextList)
            {
                string item = wrapped;
                if (isLTRContext)
                {
                    item = ReverseWords(wrapped);
                }
                wrappedLines.Add(item);
            }
            foreach (string line in wrappedLines)
            {
                output.Append(ReverseWords(line)).Append('\n');
            }
        }
        string result = output.ToString();
        // A "\n" follows every line; the last one is dropped unless the original text ended
        // with "\n".
        if (!originalText.EndsWith("\n") && result.EndsWith("\n"))
        {
            result = result.Substring(0, result.Length - 1);
        }
        return result;
        }
        catch (Exception e)
        {
            // Any failure is logged and yields an empty string instead of throwing into the UI.
            Debug.LogWarning("RTLMultiline: " + e);
            return string.Empty;
        }
    }

    private static string[] SeparateByLine(string input)
    {
        string[] separators = new string[]
        {
            "\r\n",
            "\n"
        };
        return input.Split(separators, StringSplitOptions.None);
    }

    private static string ReverseWords(string line)
    {
        StringBuilder stringBuilder = new StringBuilder();
        char[] separator = new char[]{' '};

        string[] words = line.Split(separator);
        for (int i = words.Length - 1; i >= 0; i--)
        {
            stringBuilder.Append(words[i]);
            if (i > 0)
            {
                stringBuilder.Append(' ');
            }
        }
        return stringBuilder.ToString();
    }

	/// <summary>
	/// Gets the line text list.
	/// </summary>
	/// <returns>The line text list.</returns>
	/// <param name="keepCharCount">If set to <c>true</c> keep char count.</param>
	static string[] GetLineTextList (string text, bool keepCharCount)
	{
        // The Arabic font is chosen only when every non-whitespace character has a glyph in it; a
        // single missing glyph selects the dynamic font instead.
        BMFont font = GKFontManager.arabicFont.bmFont;
        bool allTextIsArabic = true;
        foreach (var ch in text)
        {
            if (!char.IsWhiteSpace(ch) && font.GetGlyph((int)ch) == null)
            {
                allTextIsArabic = false;
                break;
            }
        }
    
        textLabel.bitmapFont = allTextIsArabic ? GKFontManager.arabicFont : GKFontManager.dynamicFont;
        // Loads the label's font, size and spacing into NGUIText's shared state so the
        // GetGlyphWidth and GetSymbol calls below measure with them.
        textLabel.mPrintedSize = Mathf.Abs(textLabel.defaultFontSize);
        textLabel.UpdateNGUIText();
        NGUIText.Prepare(text);
        
        float scale = NGUIText.fontScale;
        float fontSize = textLabel.fontSize * scale;

    	// A maxLineCount of zero or less means no limit and is taken as 1000000. Otherwise the
    	// count is also capped by how many lines fit in fontSize times that count. The 0.01 stops
    	// float error from flooring a whole count down, e.g. 3 lines at size 24 give 72 / 24 = 3.
    	float maxHeight = (textLabel.maxLineCount <= 0) ? 1000000 : Mathf.Min(1000000, fontSize * textLabel.maxLineCount);
    	int maxLineCount = (textLabel.maxLineCount <= 0) ? 1000000 : textLabel.maxLineCount;
    	maxLineCount = Mathf.FloorToInt(Mathf.Min(maxLineCount, maxHeight / fontSize) + 0.01f);
    	int width = textLabel.width;
        var linesBuilder = new StringBuilder();

        int textLength = text.Length;
        // start marks the first character not yet copied to linesBuilder, and lastWasNewLine stays
        // true until a word has been committed on the current line.
        float remainingWidth = width;
        int start = 0, offset = 0;
        int lineCount = 1, prevChar = 0;
        bool lastWasNewLine = true;
        bool lineIsEmpty = true;
        bool hadAnyChineseChar = false;

        float spacingX = textLabel.spacingX * scale;

        for (; offset < textLength; ++offset)
        {
            char ch = text[offset];

            // Once a character in this code range appears, spaces stop committing words for the
            // rest of the text, so only width overflow breaks lines.
            if (ch > 12287 && ch < 64336)
                hadAnyChineseChar = true;

            if (textLabel.supportEncoding && NGUIText.ParseSymbol(text, ref offset))
            {
              
                // ParseSymbol has moved offset past an encoding sequence; the decrement cancels
                // the loop's ++offset so the character right after it is read next.
                offset--;
                continue;
            }

            bool useSymbols = (textLabel.bitmapFont != null && textLabel.bitmapFont.hasSymbols &&
                               textLabel.supportEncoding && (textLabel.symbolStyle != NGUIText.SymbolStyle.None));
            var symbol = useSymbols ? NGUIText.GetSymbol(text, offset, textLength) : null;
    
            float w;
    
            if (symbol == null)
            {
                w = NGUIText.GetGlyphWidth(ch, prevChar);
            
                // Zero-width characters are skipped without changing remainingWidth or prevChar.
                if (w == 0f)
                {
                    continue;
                }
                w += spacingX;
            }
            else
            {
                w = spacingX + symbol.advance * scale;
            }
            remainingWidth -= w;

            // A space commits the word before it, with the space itself, to linesBuilder, so a
            // later overflow can wrap at this point.
            if (IsSpace(ch) && !hadAnyChineseChar && start < offset)
            {
                int end = offset - start + 1;
                // On the last allowed line, with no width left, the space is left out of the
                // committed text.
                if (lineCount == maxLineCount && remainingWidth <= 0 && offset < textLength)
                {
                    char cho = text[offset];
                    if (cho < ' ' || IsSpace(cho))
                        end--;
                }
                linesBuilder.Append(text.Substring(start, end));
                lastWasNewLine = false;
                start = offset + 1;
                prevChar = ch;
            }

            if (Mathf.RoundToInt(remainingWidth) < 0)
            {
                // Overflow with no word committed on this line yet, or on the last line, cuts the
                // characters before offset into the line as they are, which breaks inside the
                // word.
                if (lastWasNewLine || lineCount == maxLineCount)
                {
                    linesBuilder.Append(text.Substring(start, Mathf.Max(0, offset - start)));
                    bool isSpace = IsSpace(ch);

                    if (!isSpace && !hadAnyChineseChar)
                        lineIsEmpty = false;

                    // Reaching the line limit stops the loop; start becomes offset, so the text
                    // from here on is not returned.
                    if (lineCount++ == maxLineCount)
                    {
                        start = offset;
                        break;
                    }

                    // Convert passes true, so the trailing space becomes the newline and the text
                    // length stays the same.
                    if (keepCharCount)
                        ReplaceSpaceWithNewline(ref linesBuilder);
                    else EndLine(ref linesBuilder);
                    lastWasNewLine = true;

                    // A space at the break is dropped, while any other character starts the next
                    // line with its width already counted.
                    if (isSpace)
                    {
                        start = offset + 1;
                        remainingWidth = width;
                    }
                    else
                    {
                        start = offset;
                        remainingWidth = width - w;
                    }
                    prevChar = 0;
                }
                else
                {
                    // A word is already on this line, so offset rewinds to the start of the
                    // pending word and the loop measures it again on a fresh line. Example: for
                    // "aa bb" overflowing at the second b, "aa " was committed, becomes "aa\n",
                    // and measuring restarts at the first b.
                    lastWasNewLine = true;
                    remainingWidth = width;
                    offset = start - 1;
                    prevChar = 0;

                    // As above, the uncommitted text is not returned once the limit is hit.
                    if (lineCount++ == maxLineCount)
                    {
                        break;
                    }

                    if (keepCharCount)
                        ReplaceSpaceWithNewline(ref linesBuilder);
                    else EndLine(ref linesBuilder);
                    continue;
                }
            }
            else prevChar = ch;

            if (symbol != null)
            {
                // Skips the rest of the symbol's characters; the loop's ++offset then moves past
                // its last one.
                offset += symbol.length - 1;
                prevChar = 0;
            }
        }

        // Copies the unfinished last line; after a break at the line limit, start is not below
        // offset, so nothing is added.
        if (start < offset)
        {
            linesBuilder.Append(text.Substring(start, offset - start));
        }
        // Resets the bitmap font held in NGUIText's shared state.
        NGUIText.bitmapFont = null;
        // The newlines inserted while wrapping become the boundaries of the returned array.
        return SeparateByLine(linesBuilder.ToString());
    }

    private static bool IsSpace(int ch)
    {
        // Treats the ASCII space and the hair, zero-width and thin spaces as break points.
        return ch == ' ' || ch == '\u200a' || ch == '\u200b' || ch == '\u2009';
    }

    private static void ReplaceSpaceWithNewline(ref StringBuilder s)
    {
        // Only a trailing space is turned into a newline and nothing is appended; a one-character
        // builder is left as it is because lastChIndex must be above 0.
        int lastChIndex = s.Length - 1;
        if (lastChIndex > 0 && IsSpace(s[lastChIndex]))
            s[lastChIndex] = '\n';
    }

    public static void EndLine(ref StringBuilder s)
    {
        // Like ReplaceSpaceWithNewline, but appends a newline when there is no trailing space to
        // replace.
        int lastChIndex = s.Length - 1;
        if (lastChIndex > 0 && IsSpace(s[lastChIndex]))
            s[lastChIndex] = '\n';
        else s.Append('\n');
    }
}
