/*
 * Converts Unity's system language to the uppercase code used in the install-tracking URL. The
 * static constructor fills the table once before first use, and GetIsoLang looks it up.
 */
using System.Collections.Generic;
using UnityEngine;
public static class LanguageMap
{
    private static Dictionary<SystemLanguage, string> map;
    static LanguageMap()
    {
        // Capacity 43 matches the number of entries below, so the table never resizes.
        map = new Dictionary<SystemLanguage, string>(43);

        map[SystemLanguage.Afrikaans] = "AF";
        map[SystemLanguage.Arabic] = "AR";
        map[SystemLanguage.Basque] = "EU";
        map[SystemLanguage.Belarusian] = "BE";
        map[SystemLanguage.Bulgarian] = "BG";
        map[SystemLanguage.Catalan] = "CA";
        map[SystemLanguage.Chinese] = "ZH";
        map[SystemLanguage.Czech] = "CS";
        map[SystemLanguage.Danish] = "DA";
        map[SystemLanguage.Dutch] = "NL";
        map[SystemLanguage.English] = "EN";
        map[SystemLanguage.Estonian] = "ET";
        map[SystemLanguage.Faroese] = "FO";
        map[SystemLanguage.Finnish] = "FI";
        map[SystemLanguage.French] = "FR";
        map[SystemLanguage.German] = "DE";
        map[SystemLanguage.Greek] = "EL";
        map[SystemLanguage.Hebrew] = "HE";
        map[SystemLanguage.Hungarian] = "HU";
        map[SystemLanguage.Icelandic] = "IS";
        map[SystemLanguage.Indonesian] = "ID";
        map[SystemLanguage.Italian] = "IT";
        map[SystemLanguage.Japanese] = "JA";
        map[SystemLanguage.Korean] = "KO";
        map[SystemLanguage.Latvian] = "LV";
        map[SystemLanguage.Lithuanian] = "LT";
        map[SystemLanguage.Norwegian] = "NB";
        map[SystemLanguage.Polish] = "PL";
        map[SystemLanguage.Portuguese] = "PT";
        map[SystemLanguage.Romanian] = "RO";
        map[SystemLanguage.Russian] = "RU";
        // Codes are mostly two-letter ISO 639-1 names; Serbo-Croatian combines two, Unknown has
        // its own word, and all three Chinese values share ZH.
        map[SystemLanguage.SerboCroatian] = "SR-HR";
        map[SystemLanguage.Slovak] = "SK";
        map[SystemLanguage.Slovenian] = "SL";
        map[SystemLanguage.Spanish] = "ES";
        map[SystemLanguage.Swedish] = "SV";
        map[SystemLanguage.Thai] = "TH";
        map[SystemLanguage.Turkish] = "TR";
        map[SystemLanguage.Ukrainian] = "UK";
        map[SystemLanguage.Vietnamese] = "VI";
        map[SystemLanguage.ChineseSimplified] = "ZH";
        map[SystemLanguage.ChineseTraditional] = "ZH";
        map[SystemLanguage.Unknown] = "UNKNOWN";
    }

    public static string GetIsoLang(SystemLanguage lang)
    {
        // The indexer throws KeyNotFoundException for a language with no entry, so every value
        // passed must be in the table.
        return map[lang];
    }

}
