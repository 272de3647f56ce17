/*
 * Reloads its Image through LanguageMgr.LoadImage on Start and whenever OnLanguageChange is
 * called, in edit mode as well as play mode.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示国际化图片
/// </summary>
[RequireComponent(typeof(Image))]
[ExecuteInEditMode]
public class GUIImageLanguage : MonoBehaviour
{	
	protected Image image;

	private void Start () 
	{
		image = GetComponent<Image>();
		Refresh();
	}

    public void OnLanguageChange()
    {
        Refresh();
    }

	public void Refresh()
	{
        LanguageMgr.LoadImage(image);
	}
}
