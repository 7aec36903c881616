/*
 * Extension that sets any Selectable's transition to sprite swap.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ButtonExtension
{
	public static void UseSpriteSwap(this Selectable button)
	{
		button.transition = Selectable.Transition.SpriteSwap;
	}
}
