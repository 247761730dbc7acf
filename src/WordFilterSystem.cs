/*
 * A lazily created singleton holding filter words keyed by their first character. replaceSensitive
 * lowercases the text and walks it one position at a time. At each position whose character starts
 * some stored word, it masks every occurrence of each contained word with asterisks. The asterisks
 * are then copied back onto the original characters, so unmasked text keeps its case.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class WordFilterSystem
{
	private static WordFilterSystem _instance;
	private Dictionary<string, List<string>> wordDict;
	private WordFilterSystem()
	{
        wordDict = new Dictionary<string, List<string>>();
	}

	public static WordFilterSystem Ins
	{
		get
		{
			if (_instance == null)
			{
				_instance = new WordFilterSystem();
			}
			return _instance;
		}
	}

	public void Clear()
	{
        if (wordDict.Count > 0)
            wordDict.Clear();
	    
	}

	

	public string replaceSensitive(string words, int lastIndex=0)
	{
        char[] chars = words.ToCharArray();
	    // Matching runs on the lowercased copy, so stored words match only in lower case.
	    // Characters are copied back only when both strings have the same length.
	    string masked = replaceSensitive(words.ToLower(), words.Length, lastIndex);
        if (chars.Length == masked.Length)
	    {
	        for (int i = 0; i < masked.Length; i++)
	        {
	            if (masked[i] == '*')
	                chars[i] = '*';
	        }
	    }
        return new string(chars);
	}

	private string replaceSensitive(string words, int totalLen, int lastIndex)
	{
	    if (lastIndex >= totalLen) return words;
        string s = words.Substring(lastIndex, 1);
        // Positions that are already masked are skipped.
        if (s == "*") return replaceSensitive(words, totalLen, ++lastIndex);
        int oldIndex = lastIndex;
		if (wordDict.ContainsKey(s))
		{
			List<string> wordlist = wordDict[s];
			foreach (string w in wordlist)
			{
				bool isin = w.Length > words.Length?false:words.Contains(w);
                if (isin)
				{
				    // Replace works on the whole string, so one hit masks every occurrence. For
				    // example, with {"ab"}, "xabab" becomes "x****" at index 1, the index moves to
				    // 3, and the stars that follow are skipped.
				    words = words.Replace(w, make_sensitive(w.Length));
				    lastIndex += w.Length;
				}

			}
		}
	    // With no match, the walk steps one character, so every call advances.
	    if (oldIndex == lastIndex) lastIndex++;
		return replaceSensitive(words, totalLen, lastIndex);
	}

    public bool isSensitive(string words, int lastIndex = 0)
    {
        return false;
    }

    private bool isSensitive(string words, int totalLen, int lastIndex)
    {
        if (lastIndex >= totalLen) return false;
        string s = words.Substring(lastIndex, 1);
        int oldIndex = lastIndex;
        if (wordDict.ContainsKey(s))
        {
            List<string> wordlist = wordDict[s];
            foreach (string w in wordlist)
            {
                bool isin = w.Length > words.Length ? false : words.Contains(w);
                if (isin)
                {
                    return true;
                }
            }
        }
        if (oldIndex == lastIndex) lastIndex++;
        return isSensitive(words, totalLen, lastIndex);

    }

    public void AddWord(string words)
    {
        // An empty string throws from Substring, and a duplicate word is simply appended again.
        string key = words.Substring(0, 1);
        List<string> list = null;
        if (wordDict.TryGetValue(key, out list))
        {
            list.Add(words);
        }
        else
        {
            list = new List<string>() { words };
            wordDict.Add(key, list);
        }
    }

    //滤词替换为
    private string make_sensitive(int N)
    {
        return new string('*', N);
    }
}
