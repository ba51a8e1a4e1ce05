// Stand-in for Game Data Editor (GameDataEditor): items read from a JSON data file, and saved
// values kept in PlayerPrefs under "item_field" keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string dataKey);
    }

    public static class GDEDataManager
    {
        static Dictionary<string, Dictionary<string, object>> items = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>Loads the items of a JSON data file: an object of items, each an object of fields.</summary>
        public static bool Init(string dataFilePath)
        {
            items.Clear();
            if (!File.Exists(dataFilePath))
            {
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(dataFilePath)))
            {
                foreach (JsonProperty item in doc.RootElement.EnumerateObject())
                {
                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    foreach (JsonProperty field in item.Value.EnumerateObject())
                    {
                        JsonElement v = field.Value;
                        fields[field.Name] = v.ValueKind == JsonValueKind.String ? v.GetString()
                            : v.ValueKind == JsonValueKind.Number ? (object)v.GetDouble()
                            : v.ValueKind == JsonValueKind.True;
                    }
                    items[item.Name] = fields;
                }
            }
            return true;
        }

        /// <summary>The item's fields, or null when there is no such item.</summary>
        public static bool Get(string key, out Dictionary<string, object> data)
        {
            return items.TryGetValue(key, out data);
        }

        /// <summary>Drops the saved value, so the item's own value counts again.</summary>
        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }

        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultVal; }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }
    }

    /// <summary>A missing key gives the type's default and false.</summary>
    public static class GDEDictionaryExtensions
    {
        static bool TryGet<T>(Dictionary<string, object> dict, string key, out T result, Func<object, T> convert)
        {
            object value;
            if (dict.TryGetValue(key, out value))
            {
                result = convert(value);
                return true;
            }
            result = default(T);
            return false;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result) { return TryGet(dict, key, out result, Convert.ToBoolean); }
        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result) { return TryGet(dict, key, out result, Convert.ToInt32); }
        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result) { return TryGet(dict, key, out result, Convert.ToSingle); }
        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result) { return TryGet(dict, key, out result, Convert.ToString); }
    }
}
