/*
 * Hides its own GameObject once life seconds have passed since it was last enabled; OnEnable
 * resets the timer, so each enable gets the full life.
 */
using UnityEngine;

public class EffectLife : EffectTool
{
	public float	life = 5f;
	private float	_time;

	public override void OnEnable()
	{
        base.OnEnable();
		_time = 0;
		gameObject.SetActive(true);
	}

	private void Update()
	{
		_time += Time.deltaTime;
		if(_time >= life)
		{
			this.gameObject.SetActive(false);
		}
	}
}
