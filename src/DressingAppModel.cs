/*
 * Shares the chosen clothes between scenes through static fields: clothesNames holds one object
 * name per slot, and clothesCrossDictionary maps two-character keys to indices. InitDictionary
 * builds a fresh dictionary on each call, so calling it again never adds a key twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class DressingAppModel : MonoBehaviour {

    public static DressingAppModel Instance;
    /// <summary>
    /// A null slot means nothing was chosen, and PlayerCrossWear leaves that body part unchanged.
    /// </summary>
    public static string[] clothesNames = new string[3];//0 - hair, 1 - dress, 2 - boots
    public static Dictionary<string, int> clothesCrossDictionary;

    void Awake() {

        Instance = this;

    }

    public void InitDictionary(bool IsFas) {

        clothesCrossDictionary = new Dictionary<string, int>();

        // With false the dictionary is left empty; with true it gets 23 keys mapping to 0 through
        // 22, each index used once.
        if (IsFas == true) {

            clothesCrossDictionary.Add("20", 0);
            clothesCrossDictionary.Add("03", 1);
            clothesCrossDictionary.Add("13", 2);
            clothesCrossDictionary.Add("02", 3);
            clothesCrossDictionary.Add("12", 4);
            clothesCrossDictionary.Add("01", 5);
            clothesCrossDictionary.Add("11", 6);
            clothesCrossDictionary.Add("21", 7);
            clothesCrossDictionary.Add("04", 8);
            clothesCrossDictionary.Add("14", 9);
            clothesCrossDictionary.Add("22", 10);
            clothesCrossDictionary.Add("23", 11);
            clothesCrossDictionary.Add("17", 12);
            clothesCrossDictionary.Add("16", 13);
            clothesCrossDictionary.Add("24", 14);
            clothesCrossDictionary.Add("25", 15);
            clothesCrossDictionary.Add("00", 16);
            clothesCrossDictionary.Add("10", 17);
            clothesCrossDictionary.Add("15", 18);
            clothesCrossDictionary.Add("26", 19);
            clothesCrossDictionary.Add("27", 20);
            clothesCrossDictionary.Add("28", 21);
            clothesCrossDictionary.Add("29", 22);
        }
    }
}
