/*
 * Reads version and path settings from string dictionaries whose values are either query-style
 * key=value text or an older comma-separated form. ParseConfig chooses, for a numeric id, the
 * first entry whose key range contains it and falls back to the "default" entry for anything that
 * range leaves unset. Both kinds of entry are read through ParsePathAndVersion.
 */
using System.Collections.Generic;
using mygui2;
using UnityEngine;
using System;

public static class ConfigFileUtils
{
	/// <summary>
	/// Parses the value under key as key=value text and returns its entry for the current OS name,
	/// or null when the key is absent or the text cannot be parsed.
	/// </summary>
	public static string GetOldestVersion(Dictionary<string, string> dict, string key)
	{
		string v1 = StringDictUtils.GetString(dict, key, null);
		if (v1 != null)
		{
			dict = TextParser.ParseUrl(v1);
			if (dict != null)
			{
				v1 = StringDictUtils.GetString(dict, BuilderConfig.os_name);
				return v1;
			}
		}

		return null;
	}

	// 解析路径/版本号
	static private void ParsePathAndVersion(string text, ref string path, ref string version)
	{
		// An '=' at index 0 is not counted, so such text is read as the comma form.
		if (text.IndexOf('=') > 0)
		{
			// 新格式
			var dict = TextParser.ParseUrl(text);

			// TryGetValue writes null when the key is absent, so a path or version from an earlier
			// call is overwritten here.
			dict.TryGetValue("path", out path);

			string key = BuilderConfig.ly_name + "-" + BuilderConfig.os_name;
			if (!dict.TryGetValue(key, out version))
			{
				key = BuilderConfig.os_name;
				dict.TryGetValue(key, out version);
			}
		}
		else
		{
			// 老格式, config/ios.v.35010000.txt=config/ios.v.35010000.txt,2.4
			string[] info = text.Split(',');
			// With fewer than two parts the refs are left unchanged and only an error is logged.
			if (info.Length < 2)
			{
				Log.LogError("val error:" + text);
				return;
			}
			
			// 使用追加资源的目录(拼.txt文件名)
			path = info[0];
			version = info[1];
		}
	}

	// 解析config文件
	public static bool ParseConfig(int aid, Dictionary<string, string> dict, out string out_ver, out string out_path)
	{
		string default_path = null;
		string default_ver = null;
		string path = null;
		string ver = null;

		foreach (var item in dict)
		{
			string key = item.Key;
			string text = item.Value;

			if (key == "default")
			{
				ParsePathAndVersion(text, ref default_path, ref default_ver);
				continue;
			}

			// 解析key的2个数字
			string text1, text2;
			int p_dash = key.IndexOf('-');
			if (p_dash >= 0)
			{
				text1 = key.Substring(0, p_dash);
				text2 = key.Substring(p_dash + 1);
			}
			else
			{
				// A single number such as "35" becomes the range 35-35, a key like "30-40" matches
				// aid 35, and keys that do not parse as numbers are skipped.
				text1 = text2 = key;
			}
			
			int id1, id2;
			if (int.TryParse(text1, out id1) && int.TryParse(text2, out id2))
			{
				if (id1 <= aid && aid <= id2)
				{
					ParsePathAndVersion(text, ref path, ref ver);
					break;
				}
			}
		}

		// Defaults fill in only if the "default" entry was enumerated before the matching range
		// stopped the loop.
		out_path = path != null ? path : default_path;
		out_ver = ver != null ? ver : default_ver;

		return out_path != null && out_ver != null;
	}
}
