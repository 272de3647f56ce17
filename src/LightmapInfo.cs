/*
 * Applies a stored lightmap index and scale-offset to the given renderer on Awake, in the editor
 * as well, so the renderer samples that lightmap region.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightmapInfo : MonoBehaviour {
    public Renderer lightmapRenderer;
    public int lightmapIndex;
    public Vector4 lightmapScaleOffset;

	private void Awake(){
        if(lightmapRenderer != null)
        {
            lightmapRenderer.lightmapIndex = lightmapIndex;
            lightmapRenderer.lightmapScaleOffset = lightmapScaleOffset;
        }
    }
}
