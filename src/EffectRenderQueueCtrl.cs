using UnityEngine;

public class EffectRenderQueueCtrl : MonoBehaviour {
    public int RenderQueueLayer;

    protected Renderer mRenderer = null;

	// Use this for initialization
	public void Awake () {
	    mRenderer = this.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // Written every frame to the shared material, so every renderer using that material gets
        // this queue.
        mRenderer.sharedMaterial.renderQueue = RenderQueueLayer;
	}
}
