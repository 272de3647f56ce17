/*
 * Plays a sprite-sheet animation by moving this renderer's material texture offset and scale
 * across a grid of uvAnimationTileX by uvAnimationTileY tiles. The from and to frames are set
 * 1-based and turned 0-based in Start, and row shifts the starting grid row. ONCE holds the last
 * frame after time seconds, LOOP wraps, and isFixed shows only the first frame. Re-enabling after
 * Start calls restart, which resets the timer.
 */
using UnityEngine;

public class EffectTS : EffectTool
{
	public enum PLAY_MODE
	{
		ONCE = 0,
		LOOP = 1
	}
	public PLAY_MODE _PlayMode;
	public bool	isFixed = false;
	public int	row;

	protected Material mMaterial;

	public int 		uvAnimationTileX = 4;
	public int 		uvAnimationTileY = 4;

	public int 			from = 1;
	public int 			to = 16;
	
	public float 		time = 1;
	private float 		_timer;
	private int			_totalFrame;

	public bool			reset = false;
    protected bool isExecuteStart = false;

    public override void OnEnable()
    {
        base.OnEnable();
        if(isExecuteStart)
        {
            this.restart();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // The material came from Renderer.material, a copy for this renderer, so it is destroyed
        // along with this component.
        Destroy(mMaterial);
        mMaterial = null;
    }

    public override void restart()
    {
        _timer = 0;
        activeTool = true;
        _totalFrame = to - from;
        if(isFixed)
		{
			setTex(from, row);
		}
    }

    public override void Awake()
    {
        base.Awake();

        mMaterial = this.GetComponent<Renderer>().material;
    }

    private void Start()
	{
        isExecuteStart = true;
        _timer = 0;
        // The change to 0-based happens only here; restart reuses the converted values and must
        // not repeat it.
        from -= 1;
        to -= 1;
       _totalFrame = to - from;

        if(isFixed)
		{
			setTex(from, row);
		}
	}
	
	private void Update()
	{
		if(activeTool && !isFixed)
		{
			if(_PlayMode == PLAY_MODE.ONCE && _timer >= time)
			{
				return;
			}
			
			// update animation
			_timer += Time.deltaTime;
			if(_PlayMode == PLAY_MODE.ONCE && _timer > time) _timer = time;
			// With from 0, to 15 and time 1, at 0.5 s 0.5*15 gives frame 7; in LOOP, at 1.1 s 16
			// modulo 16 wraps back to frame 0.
			int uIndex = from + (int)(_timer * _totalFrame / time) % (_totalFrame + 1);
			setTex(uIndex, row);
		}
	}
	
	private void setTex(int uIndex, int vIndex)
	{
		// Calculate index
        Vector2 _textureScale = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		int horIndex = uIndex % uvAnimationTileX;
		// Frames past the end of a row continue on the next row: uIndex 5 with 4 columns gives
		// column 1, row vIndex+1. V runs bottom-up, so the offset is measured down from the top.
		int verIndex = vIndex + uIndex / uvAnimationTileX;
		
		// Split into horizontal and vertical index
        Vector2 _textureOffset = new Vector2(horIndex * _textureScale.x, 1.0f - _textureScale.y - verIndex * _textureScale.y);
		
		mMaterial.SetTextureOffset("_MainTex", _textureOffset);
        mMaterial.SetTextureScale("_MainTex", _textureScale);
	}
}
