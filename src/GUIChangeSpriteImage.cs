/*
 * A UI Image that swaps its sprite by name, looking the name up in a list of names and taking the
 * sprite at the same index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUIChangeSpriteImage : Image
{
	[SerializeField] private string mSpriteName;
	public int propsCount = 0;
	[SerializeField] public List<string> mSpriteNames;
	[SerializeField] public List<Sprite> mSprites;
	public string spriteName { get { return mSpriteName; } }

	protected override void OnDestroy()
	{
		base.OnDestroy();
		mSprites.Clear();
	}

	public Sprite GetSprite(string spriteName)
	{
		if (mSpriteNames != null && mSpriteNames.Contains(spriteName))
		{
			// The name's position picks the sprite, so mSprites must stay aligned with
			// mSpriteNames and be at least as long.
			int i = mSpriteNames.IndexOf(spriteName);
			return mSprites[i];
		}
		return null;
	}
	public void SetSprite(string spriteName)
	{
		// Repeating the current name does nothing, while an unknown name sets the sprite to null.
		if (mSpriteName != spriteName)
		{
			mSpriteName = spriteName;
			sprite = GetSprite(spriteName);
		}
	}
}
