/*
 * Sets a Text to LanguageMgr.Get(languageKey), or to the key itself while LanguageMgr.current is
 * null. Enabled instances are kept in the static list, and OnLanguageChange runs the lookup again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class GUILanguage : MonoBehaviour {

	protected Text text;
	public string languageKey;

    public static List<GUILanguage> list = new List<GUILanguage>();
    void Start()
	{
		text = GetComponent<Text>();

		Refresh();
	}

    protected virtual void OnEnable()
    {
        list.Add(this);
    }
    protected virtual void OnDisable()
    {
        list.Remove(this);
    }


    public void OnLanguageChange()
    {
        Refresh();
    }

    public void Refresh()
	{
        if(LanguageMgr.current!=null)
        {

            text.text = LanguageMgr.Get(languageKey);
        }
        else
        {
            text.text = languageKey;
        }
	}
}
