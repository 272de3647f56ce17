/*
 * Keeps every direct child hidden until delayTime seconds after the effect starts, then shows them
 * all at once. Re-enabling the object after its first Start restarts the countdown and hides the
 * children again.
 */
using UnityEngine;

public class EffectDelay : EffectTool
{
	public float	delayTime;
	private float	_timer;
	private bool	_done;
    protected bool isExecuteStart = false;

    public override void OnEnable()
	{
        base.OnEnable();
        if(isExecuteStart)
        {
            this.restart();
        }
	}

    public override void restart()
    {
        _timer = delayTime;
        this.activeTool = true;
        _done = false;
        setChildActive(false);
    }

    public override void stop()
    {
        activeTool = false;
    }

	private void setChildActive(bool value)
	{
		for (int i = 0, iMax = trans.childCount; i < iMax; ++i)
		{
			Transform t = trans.GetChild(i);
			if(t != null)
			{
				t.gameObject.SetActive(value);
			}
		}
	}

	public override void Awake()
	{
        base.Awake();
        setChildActive(false);
	}

	/// <summary>
	/// Setting isExecuteStart here stops the first OnEnable, which runs before Start, from
	/// restarting. A delay of zero or less shows the children at once.
	/// </summary>
	private void Start()
	{
        isExecuteStart = true;
        _timer = delayTime;
		if(delayTime <= 0f)
		{
			setChildActive(true);
			_done = true;
		}
	}

	/// <summary>
	/// Counts down only while _done is false, so the children are switched on once per restart.
	/// </summary>
	private void Update()
	{
		if(!_done)
		{
			_timer -= Time.deltaTime;
			if(_timer <= 0f)
			{
				setChildActive(true);
				_done = true;
			}
		}
	}
}
