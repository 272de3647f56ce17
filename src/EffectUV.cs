/*
 * Scrolls the main texture offset of the renderer's shared material at a constant speed per
 * second, starting from scrollStart, and writes the start offset back when disabled. Because the
 * shared material is changed, every renderer using that material scrolls with it.
 */
using UnityEngine;

public class EffectUV : EffectTool
{
	private Material	_mainMaterial;
	public float	scrollStartX;
	public float	scrollStartY;
	public float	scrollSpeedX;
	public float	scrollSpeedY;
	private float	_scrollX;
	private float	_scrollY;

    public override void restart()
    {
        _scrollX = scrollStartX;
        _scrollY = scrollStartY;
    }

    public override void Awake()
    {
        base.Awake();
		Renderer r = this.GetComponent<Renderer>();
		if(r == null || r.sharedMaterial == null || r.sharedMaterial.mainTexture == null)
		{
			// With no renderer, material or main texture, the component switches itself off, so
			// Update does not run.
			this.enabled = false;
		}
		else
		{
			_mainMaterial = r.sharedMaterial;
		}
        _scrollX = scrollStartX;
        _scrollY = scrollStartY;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        _mainMaterial = null;
    }

	public override void OnDisable()
	{
		_scrollX		= scrollStartX;
		_scrollY 		= scrollStartY;
		if(_mainMaterial != null)
		{
			_mainMaterial.mainTextureOffset = new Vector2(_scrollX, _scrollY);
			_mainMaterial = null;
		} 
	}

	private void Update()
	{
		if(_mainMaterial == null)
		{
			// OnDisable drops the material, so it is fetched again here on the first frame after
			// re-enabling.
			_mainMaterial = this.GetComponent<Renderer>().sharedMaterial;
		}

		if(_mainMaterial != null)
		{
			float deltaTime = Time.deltaTime;
			_scrollX += deltaTime * scrollSpeedX;
			_scrollY += deltaTime * scrollSpeedY;

			// Taking away 10 keeps the offset small while a repeating texture looks the same,
			// since 10 is a whole number of tiles; 10.3 becomes 0.3.
			_scrollX = Mathf.Abs (_scrollX) > 10 ? _scrollX - 10 * Mathf.Sign (_scrollX) : _scrollX;
			_scrollY = Mathf.Abs (_scrollY) > 10 ? _scrollY - 10 * Mathf.Sign (_scrollY) : _scrollY;

			_mainMaterial.mainTextureOffset = new Vector2(_scrollX, _scrollY);
		}
	}
}
