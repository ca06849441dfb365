/*
 * The truck announces itself in Start by posting RecivedTrashmaster; its mission info holds the
 * current trash weight.
 */
using UnityEngine;

namespace LevelSystem2
{
	public class TrashmasterBehaviourControl : MonoBehaviour
	{
		public MissionInfo currentMissionInfo = new MissionInfo();

		public class MissionInfo
		{
			public float trashmasterCurrentTrashWeightValue;
		}

		void Start()
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "RecivedTrashmaster");
		}
	}
}
