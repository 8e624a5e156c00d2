// Stand-in for Unity's PlayerPrefs: typed values kept in a plain file, playerprefs.txt in the
// working directory unless the environment variable PLAYERPREFS names another, one line a key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;

		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object>();
					foreach (string[] line in File.Exists(Path) ? File.ReadAllLines(Path).Select(line => line.Split('\t')) : new string[0][]) {
						prefs[line[0]] = line[1] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : line[1] == "int" ? int.Parse(line[2]) : line[2];
					}
				}
				return prefs;
			}
		}

		static void Set(string key, object value) {
			Prefs[key] = value;
			// Every set rewrites the whole file at once, whereas Unity writes to disk only on
			// PlayerPrefs.Save or when the application quits.
			File.WriteAllLines(Path, prefs.Select(p => p.Key + "\t" + (p.Value is float ? "float" : p.Value is int ? "int" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static float GetFloat(string key) => Prefs.TryGetValue(key, out object value) && value is float f ? f : 0;
		public static int GetInt(string key) => Prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
		public static string GetString(string key) => Prefs.TryGetValue(key, out object value) ? value as string ?? "" : "";
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll() {
			Prefs.Clear();
			File.Delete(Path);
		}
	}
}
