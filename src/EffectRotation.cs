/*
 * Spins the object each frame by rotationValue degrees per second on each axis, one full turn per
 * second about Y by default, in world or local space.
 */
using UnityEngine;

public class EffectRotation : EffectTool
{
	public bool worldSpace = false;
	public Vector3 rotationValue = new Vector3(0,360,0);
	
	private void Update ()
	{
		float deltaTime = Time.deltaTime;
		trans.Rotate(deltaTime * rotationValue.x, deltaTime * rotationValue.y, deltaTime * rotationValue.z, worldSpace?Space.World:Space.Self);
	}
}
