/*
 * An item entry of the game data: a lock flag, two prices, a key, a colour, an icon and two
 * capacities.
 */
using UnityEngine;

namespace GameDataEditor
{
	public class GDEItemData : GDEData
	{
		public bool isunlcok;
		public int money;
		public float realMoney;
		public string purcharkey;
		public Color paintcolor;
		public string icon;
		public float fullCapacity;
		public float maxfullCapacity;
	}
}
