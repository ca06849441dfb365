using System;

namespace DataLib
{
	public class UserData
	{
		public int money;
		public string nowcar;
		public int nowlevel;
		// Daily bonus: how many days of the row are taken, and the day the last one was.
		public int bonusDays;
		public DateTime bonusDate;
	}
}
