/*
 * Swaps a Unity UI button between a normal look and a selected look, as one tab in a set of tabs.
 * Awake saves the normal sprite, text color, icon, tint and width. It then reapplies the stored
 * selected flag so the visuals and the linked content panel match it. The selected setter always
 * stores the flag, but changes visuals only after Awake has run in play mode. Each visual change
 * happens only when its selected value is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUITabButton : Button
{
	public GameObject contentPanel;
	public Sprite selectedSprite;

	public Color selectedColor = Color.white;
	/// <summary>
	/// The alpha of 0 turns tinting off: the check before the tint change skips it when alpha is 0.
	/// </summary>
	public Color selectedImageColor = new Color(1,1,1,0);
	public Image iconImage;
	public Sprite selectedIcon;
	
	/// <summary>
	/// A value of zero or less leaves the width unchanged in both states.
	/// </summary>
	public float selectedWidth = -1;

	public string data;

	public bool setNativeSize = true;

	private RectTransform rt;
	private float mNormalWidth;

	/// <summary>
	/// Starts as true, so a tab that nobody sets before Awake shows as selected.
	/// </summary>
	private bool mSelected = true;
	private Sprite mNormalSprite;
	private Color mNormalColor;
	private Color mImageNormalColor;

	private Text mText;

	private Sprite mNormalIcon;
	
	private bool awakeInit = false;

	protected override void Awake()
	{
		base.Awake();
		// In edit mode the normal values are never saved and awakeInit stays false, so the setter
		// only stores the flag.
		if (!Application.isPlaying)
		{
			
			return;
		}

		rt = transform as RectTransform;
		
		mNormalSprite = image.sprite;
		mImageNormalColor = image.color;
		
		mText = GetComponentInChildren<Text>();
		if(mText != null) mNormalColor = mText.color;

		if(iconImage != null) mNormalIcon = iconImage.sprite;

		mNormalWidth = rt.sizeDelta.x;
		this.awakeInit = true;
		// Applies any value that was assigned before Awake, now that the normal values exist to
		// restore.
		this.selected = mSelected;
	}

	public bool selected
	{
		get { return mSelected; }
		set
		{
			mSelected = value;
			if(awakeInit)
			{
				if(selectedSprite != null)
				{
					if(mSelected)
					{
						image.sprite = selectedSprite;
					}
					else
					{
						image.sprite = mNormalSprite;
					}
					if(setNativeSize)
					{
						image.SetNativeSize();
					}
				}

				if(mText != null)
				{
					if(mSelected)
					{
						mText.color = selectedColor;
					}
					else
					{
						mText.color = mNormalColor;
					}
				}

				if(iconImage != null)
				{
					if(mSelected)
					{
						iconImage.sprite = selectedIcon;
					}
					else
					{
						iconImage.sprite = mNormalIcon;
					}
				}

				if(selectedImageColor.a != 0)
				{
					if(mSelected)
					{
						image.color = selectedImageColor;
					}
					else
					{
						image.color = mImageNormalColor;
					}
				}
				
				if(selectedWidth > 0)
				{
					if(mSelected)
					{
						rt.sizeDelta = new Vector2(selectedWidth, rt.sizeDelta.y);
					}
					else
					{
						rt.sizeDelta = new Vector2(mNormalWidth, rt.sizeDelta.y);
					}
				}

				if(contentPanel != null) 
				{
					SetActiveSelf(contentPanel, mSelected);
				}
			}
		}
	}
	public void SetActiveSelf(GameObject go, bool state)
	{
		// Returns early when the state already matches, so it does not call SetActive again.
		if(go.activeSelf == state) return;
		go.SetActive(state);
	}
}
