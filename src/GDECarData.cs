/*
 * A car entry of the game data: a lock flag, cash and real-money prices, a key, three item lists
 * and three chosen items.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
	public class GDECarData : GDEData
	{
		public bool isunlcok;
		public int money;
		public float realmoney;
		public string payKey;
		public List<GDEItemData> paint_list;
		public List<GDEItemData> wheel_list;
		public List<GDEItemData> trashmaster_list;
		public GDEItemData nowpaint;
		public GDEItemData nowwheel;
		public GDEItemData current_master;
	}
}
