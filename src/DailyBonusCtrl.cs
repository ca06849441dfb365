using System;
using DataLib;
using UnityEngine;

// The daily bonus panel: one DayItem a day of the row.
public class DailyBonusCtrl : MonoBehaviour
{
	public static bool IsGot()
	{
		return Main.Sington().GetUserData().bonusDate == DateTime.Today;
	}

	void Start()
	{
		UserData user = Main.Sington().GetUserData();
		DayItem[] items = gameObject.GetComponentsInChildren<DayItem>();
		bool got = IsGot();
		// After the last day the row starts again.
		int taken = got ? user.bonusDays : user.bonusDays % items.Length;
		for (int i = 0; i < items.Length; i++)
		{
			if (i < taken)
			{
				items[i].SetToHasGet();
			}else if (i == taken && !got)
			{
				items[i].ShowAnimate();
			}else
			{
				items[i].SetToNoGet();
			}
		}
		if (!got)
		{
			user.bonusDays = taken + 1;
			user.bonusDate = DateTime.Today;
		}
	}
}
