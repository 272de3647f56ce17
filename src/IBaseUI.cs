/*
 * Contract for UI objects that can be closed, with an optional sound flag.
 */
using UnityEngine;

public interface IBaseUI
{
	void CloseUI(bool playSound = false);
}
