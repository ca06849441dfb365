/*
 * Sington makes a single Main on first use, which holds the user data in memory, and loads the
 * game data gde_data that first time; schema lookups then read that data.
 */
using System.Collections.Generic;
using DataLib;
using GameDataEditor;

public class Main
{
	static Main sington;
	UserData userData = new UserData();

	public static Main Sington()
	{
		if (sington == null)
		{
			sington = new Main();
			GDEDataManager.Init("gde_data");
		}
		return sington;
	}

	public UserData GetUserData()
	{
		return userData;
	}

	public List<string> GetKeysBySchema(string schema)
	{
		List<string> keys;
		GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
		return keys;
	}
}
