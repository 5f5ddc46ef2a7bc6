using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Masks the words of the word list (Resources/WordsFilter, one a line) wherever they appear in a
/// text, ignoring case: each of their characters becomes the mask character.
/// </summary>
public class WordsFilter
{
    public static WordsFilter instance = new WordsFilter();

    private List<string> _words;

    public string Filter(string _text, char _mask)
    {
        if (_words == null)
        {
            _words = new List<string>();
            TextAsset asset = Resources.Load<TextAsset>("WordsFilter");
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    if (line.Trim().Length > 0) _words.Add(line.Trim());
                }
            }
        }
        char[] chars = _text.ToCharArray();
        foreach (string word in _words)
        {
            int index = _text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                for (int i = index; i < index + word.Length; i++) chars[i] = _mask;
                index = _text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        return new string(chars);
    }
}
