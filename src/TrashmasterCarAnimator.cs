/*
 * Moves the clamp frame to the stored local position for a car index.
 */
using UnityEngine;

public class TrashmasterCarAnimator : MonoBehaviour
{
	public Transform clampFrame;
	public Vector3[] clampFramePositions;

	public void AdjustClampFrameLocalPosition(int carIndex)
	{
		clampFrame.localPosition = clampFramePositions[carIndex];
	}
}
