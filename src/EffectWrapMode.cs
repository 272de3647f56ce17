/*
 * Sets the main texture's wrap mode to Repeat or Clamp according to isReapeat in Start, and puts
 * back the recorded mode in OnDestroy. The change is made on the shared material's texture, so it
 * affects everything using that texture until this object is destroyed.
 */
using UnityEngine;

public class EffectWrapMode : MonoBehaviour
{
	private bool oldWrapIsReapeat;

	public bool isReapeat = true;

	void Start()
	{
		if(this.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode == TextureWrapMode.Repeat)
		{
			// This flag chooses which mode OnDestroy writes back.
			oldWrapIsReapeat = true;
			if(!isReapeat)
			{
				this.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Clamp;
			}
		}
		else
		{
			if(isReapeat)
			{
				oldWrapIsReapeat = false;
				this.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
			}
		}
	}

	void OnDestroy(){
		if(oldWrapIsReapeat)
		{
			this.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
		}
		else
		{
			this.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Clamp;
		}
	}
}
