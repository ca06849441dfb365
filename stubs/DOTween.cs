// Stand-in for DOTween (DG.Tweening): delayed calls on unscaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOVirtual
	{
		public static void DelayedCall(float delay, Action callback) { Engine.After(delay, false, callback); }
	}
}
