using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Reads the game data in Resources/gde_data.json, where the data class GDE{schema}Data names its
/// schema, a list of items each with its key.
/// </summary>
public static class GDEDataExtensions {
	static JsonDocument data;
	static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	static IEnumerable<JsonElement> Items<T> () {
		if (data == null) {
			data = JsonDocument.Parse(((TextAsset)Resources.Load("gde_data")).text);
		}
		string schema = typeof(T).Name.Substring(3, typeof(T).Name.Length - 7);
		return data.RootElement.GetProperty(schema).EnumerateArray();
	}

	public static List<T> GetDataList<T> () {
		return Items<T>().Select(item => item.Deserialize<T>(options)).ToList();
	}

	public static List<string> GetKeysList<T> () {
		return Items<T>().Select(item => item.GetProperty("key").GetString()).ToList();
	}

	public static bool TryGetCustom<T> (string key, out T custom) {
		JsonElement[] found = Items<T>().Where(item => item.GetProperty("key").GetString() == key).ToArray();
		custom = found.Length > 0 ? found[0].Deserialize<T>(options) : default(T);
		return found.Length > 0;
	}
}
