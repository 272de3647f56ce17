/*
 * Moves the object each frame by translationValue units per second, along world or local axes as
 * worldSpace selects.
 */
using UnityEngine;

public class EffectMove : EffectTool {

	public bool worldSpace = false;
	public Vector3 translationValue;
	
	private void Update ()
	{
		float deltaTime = Time.deltaTime;
		trans.Translate(translationValue * deltaTime, worldSpace?Space.World:Space.Self);
	}
}
