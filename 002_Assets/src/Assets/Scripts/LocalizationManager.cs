/*
 * Holds a semicolon-separated text table loaded from a Resources TextAsset. The first line is a
 * header: a key column followed by one column per language name. GetStringByKey finds the first
 * line whose key matches case-insensitively. It returns the column for CurrentLanguage with
 * literal backslash-n sequences turned into newlines. Any lookup error is logged and yields an
 * empty string.
 */
using UnityEngine;
using System;
using System.Linq;

public class Locale
{
    #region Fields

    private const char ValueSeparator = ';';
    private const char NewLine = '\n';

    #endregion


    #region Properties

    public static int CurrentLanguage { get; set; }
    public static int NumOfLangs { get; private set; }

    private static string[] buffer;
    private static string[] languages;

    #endregion

    #region Methods

    public static void LoadLocalization(string path)
    {
        ReadFile(path);

        string[] selectors = buffer[0].Split(ValueSeparator);
        // The key column is excluded from the count. A header "KEY;English;German" gives
        // NumOfLangs 2 and languages English and German.
        NumOfLangs = selectors.Length - 1;
        languages = new string[NumOfLangs];

        for (int i = 0; i < NumOfLangs; i++)
        {
            languages[i] = selectors[i + 1];
        }
    }

    private static void ReadFile(string fileName)
    {
        TextAsset resource = Resources.Load(fileName) as TextAsset;
        // If the resource cannot be loaded, buffer keeps its previous contents.
        if (resource == null)
        {
            return;
        }

        int numLines = resource.text.Split(NewLine).Length;

        buffer = new string[numLines];
        resource.text.Split(NewLine).CopyTo(buffer, 0);
    }

    public static string GetStringByKey(string key)
    {
        try
        {
            // First throws when no line matches. The column index also throws when the line has
            // fewer fields; both cases are caught below.
            string line = buffer.First(i => i.Split(ValueSeparator)[0].ToUpper() == key.ToUpper());
            string value = line.Split(ValueSeparator)[CurrentLanguage + 1];

            value = FixLineBreaks(value);

            return value;
        }
        catch (Exception ex)
        {
            Debug.LogWarning("Error (Key: " + key.ToUpper() + ") Exception: " + ex.Message);
        }

        return string.Empty;
    }

    public static string[] GetLanguages()
    {
        return languages;
    }

    public static string FixLineBreaks(string text)
    {
        for (int i = 0; i < text.Length - 1; i++)
        {
            if (text[i] == '\\' && text[i + 1] == 'n')
            {
                // This replaces the two characters with one newline. For "a\nb" (length 4) at i=1,
                // it joins "a", a newline, and Substring(3, 1)="b".
                text = text.Substring(0, i) + '\n' + text.Substring(i + 2, text.Length - 1 - i - 1);
            }
        }

        return text;
    }

    #endregion
}
