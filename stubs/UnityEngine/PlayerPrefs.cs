// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in a plain text file, one "key=value" a line,
// named by the environment variable PLAYERPREFS_FILE (default playerprefs.txt in the user's home folder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		internal static Dictionary<string, string> data;

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "playerprefs.txt") : path;
			}
		}

		static Dictionary<string, string> Data {
			get {
				if (data == null) {
					data = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int eq = line.IndexOf('=');
							if (eq > 0) {
								data[line.Substring(0, eq)] = line.Substring(eq + 1);
							}
						}
					}
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			return Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { Data[key] = value.ToString(); }

		public static string GetString(string key) { return Data.TryGetValue(key, out string v) ? v : ""; }

		public static void SetString(string key, string value) { Data[key] = value; }

		/// <summary>
		/// In this stub only Save writes the file, so changes not saved are lost; Unity also saves
		/// PlayerPrefs when the application quits.
		/// </summary>
		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> e in Data) {
				lines.Add(e.Key + "=" + e.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
