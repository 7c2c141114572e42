// Stand-in for the FileBasedPrefs asset (working replacement: typed values in one file under Application.persistentDataPath, rewritten on every Set).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class FileBasedPrefs
{
	static readonly Dictionary<string, object> data = new Dictionary<string, object>();
	static string loadedFrom;
	static string FilePath => Path.Combine(loadedFrom ?? "", "FileBasedPrefs.txt");

	// One "key<TAB>type<TAB>value" line per key, type S, I or F; reloaded when persistentDataPath changes.
	static Dictionary<string, object> Data
	{
		get {
			if (loadedFrom != Application.persistentDataPath) {
				loadedFrom = Application.persistentDataPath;
				data.Clear();
				if (File.Exists(FilePath)) {
					foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3)) {
						string v = Unescape(f[2]);
						data[Unescape(f[0])] = f[1] == "I" ? int.Parse(v, CultureInfo.InvariantCulture) : f[1] == "F" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				}
			}
			return data;
		}
	}

	static void Write()
	{
		if (!string.IsNullOrEmpty(loadedFrom)) Directory.CreateDirectory(loadedFrom);
		File.WriteAllLines(FilePath, data.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "I" : kv.Value is float ? "F" : "S") + "\t" + Escape(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
	}

	static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

	static string Unescape(string s)
	{
		StringBuilder b = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
			char c = s[++i];
			b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
		}
		return b.ToString();
	}

	static void Set(string key, object value) { Data[key] = value; Write(); }
	public static void SetString(string key, string value) { if (value != null) Set(key, value); }
	public static void SetInt(string key, int value) => Set(key, value);
	public static void SetFloat(string key, float value) => Set(key, value);
	public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
	public static bool HasKey(string key) => Data.ContainsKey(key);
	public static void DeleteAll() { Data.Clear(); Write(); }
}
