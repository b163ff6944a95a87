/*
 * Holds the current voice and UI language in a static field and shows its flag sprite. FStart
 * restores the saved choice, or on first start derives it from the system language and saves it;
 * SwitchLang cycles to the next language on tap. Sound reads curentLang to pick the voice folder.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLang : MonoBehaviour {

	public static Lang curentLang;
    public Image msLangImage;
	/// <summary>
	/// Indexed by the Lang value, so element 0 is the Eng flag and element 1 the Rus flag.
	/// </summary>
	public Sprite[] langFlag;

	// Use this for initialization
	public void FStart () {
		
		if (C_SaveData.instance.IsFirstStart == false ) {
            print("WWWWW" + (Lang)C_SaveData.instance.LangSets);

            curentLang =(Lang)C_SaveData.instance.LangSets;
            msLangImage.sprite = langFlag[(int)curentLang];

        }
        else 
		{            
            curentLang = f_GetLang();
            msLangImage.sprite  = langFlag[(int)f_GetLang()];
            C_SaveData.instance.LangSets = (int)curentLang;
        }
		
		
	}
	
	public void SwitchLang(){
		
		Sound.Instance.FPlaySound ("tap");
		
		int nextLang = (int)curentLang;
		nextLang ++;
		// Wraps after the last enum value: with two values, Rus (1) becomes 2, which equals the
		// count, so it goes back to Eng (0).
		if (nextLang >=System.Enum.GetNames (typeof(Lang)).Length )
			nextLang =0;
		
		msLangImage.sprite = langFlag[nextLang];
		
        curentLang = (Lang)nextLang;
        C_SaveData.instance.LangSets = (int)curentLang;

    }

	/// <summary>
	/// Only Russian, Ukrainian and Belarusian give Rus; every other system language, listed here or
	/// not, gives Eng.
	/// </summary>
	public static Lang f_GetLang(){
		
		
		if (Application.systemLanguage == SystemLanguage.French) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.German) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Polish) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Portuguese) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Russian) {
            return Lang.Rus;
        } else if (Application.systemLanguage == SystemLanguage.Ukrainian) {
            return Lang.Rus;
        } else if (Application.systemLanguage == SystemLanguage.Belarusian) {
            return Lang.Rus;
        } else if (Application.systemLanguage == SystemLanguage.Spanish) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Italian) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Greek) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Chinese) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Czech) {
            return Lang.Eng;
        } else if (Application.systemLanguage == SystemLanguage.Dutch) {
            return Lang.Eng;
        }

        return Lang.Eng;
}
	
}

/// <summary>
/// The name is the voice folder, speak/&lt;Lang&gt;/.
/// </summary>
public enum Lang
{
    Eng,
    Rus
}
