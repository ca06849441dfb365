// Stand-in for Game Data Editor (GameDataEditor): reads the data file and builds each entry's object once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public abstract class GDEData
	{
		public string Key;

		// Each public field takes the entry's value of its name; a field of an item type holds that item's key.
		public void LoadFromDict(string key, Dictionary<string, object> dict)
		{
			Key = key;
			foreach (var f in GetType().GetFields())
				if (dict.TryGetValue(f.Name, out var v) && v != null) f.SetValue(this, Convert(v, f.FieldType));
		}

		static object Convert(object v, Type type)
		{
			if (type == typeof(Color))
			{
				var c = ((List<object>)v).Select(System.Convert.ToSingle).ToArray();
				return new Color(c[0], c[1], c[2], c[3]);
			}
			if (typeof(GDEData).IsAssignableFrom(type))
				return DictionaryExtensions.Get(type, (string)v, GDEDataManager.DataDictionary.GetValueOrDefault((string)v));
			if (v is IList items)
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var x in items) list.Add(Convert(x, type.GetGenericArguments()[0]));
				return list;
			}
			return System.Convert.ChangeType(v, type);
		}
	}

	public static class GDEDataManager
	{
		public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();

		public static void Init(string name)
		{
			var json = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json")));
			DataDictionary = (Dictionary<string, object>)Read(json.RootElement);
			DictionaryExtensions.built.Clear();
		}

		public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
		{
			keys = DataDictionary.Where(p => p.Value is Dictionary<string, object> d && d.GetValueOrDefault("_gdeSchema") as string == schema)
				.Select(p => p.Key).ToList();
			return keys.Count > 0;
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.Null: return null;
				default: return e.GetBoolean();
			}
		}
	}

	public static class DictionaryExtensions
	{
		internal static Dictionary<string, GDEData> built = new Dictionary<string, GDEData>();

		public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : GDEData
		{
			value = (T)Get(typeof(T), key as string, dict.GetValueOrDefault(key) as Dictionary<string, object>);
			return value != null;
		}

		// Built once, so what the game changes in an entry's object lasts while the program runs.
		internal static GDEData Get(Type type, string key, object entry)
		{
			if (!built.TryGetValue(key, out var data) && entry is Dictionary<string, object> fields)
			{
				built[key] = data = (GDEData)Activator.CreateInstance(type);
				data.LoadFromDict(key, fields);
			}
			return data;
		}
	}
}
