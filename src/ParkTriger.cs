/*
 * Counts the colliders inside the trigger and keeps the last one that entered as target.
 */
using UnityEngine;

namespace LevelSystem2
{
	public class ParkTriger : MonoBehaviour
	{
		public int hitCount;
		public Transform target;

		void OnTriggerEnter(Collider other)
		{
			hitCount++;
			target = other.transform;
		}

		void OnTriggerExit(Collider other)
		{
			hitCount--;
		}
	}
}
