// Stand-in for the game engine's UI module (UnityEngine.UI): a button that runs its listeners when
// pressed while enabled, and a slider's value. It draws nothing.
using System;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public Action onClick;

		public void Press()
		{
			if (enabled && onClick != null)
				onClick();
		}
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
