/*
 * Keeps a string dictionary of settings that Load reads from an INI-style file at a given path and
 * that Save writes back to that path. Load must run before anything else, because every getter and
 * setter uses the dictionary it creates. Each setter stores its value as ToString text and marks
 * the store dirty, and each getter parses the text through StringDictUtils, falling back to the
 * caller's default. LoadObject and SaveObject map an object's public fields onto keys through
 * those same getters and setters.
 */
using UnityEngine;
using System.Collections.Generic;

// 为了修改大小写敏感的问题, 同时为了将PlayerPrefs保存到资源目录, 而不是ASD目录
public static class MyPlayerPrefs
{
	/// <summary>
	/// Set by Load and reused by every later Save as the target file.
	/// </summary>
	static string _pathname = null;
	/// <summary>
	/// Dirty flag: set by each Set and Remove, and cleared only by Load and by a successful write.
	/// </summary>
	static bool _modify;

	static Dictionary<string, string> _dict;

	public static void Load(string pathname)
	{
		Log.LogInfo("load PlayerPrefs, pathname:{0}", pathname);

		_pathname = pathname;
		_modify = false;

		if (System.IO.File.Exists(pathname))
		{
            // The whole file is parsed into a new dictionary, replacing any earlier one.
            _dict = TextParser.ParseIni(System.IO.File.ReadAllText(pathname));
		}
		else
		{
			// 除非升级, 才有真的存档, 否则都是新的档(即新玩家)
			_dict = new Dictionary<string, string>();
		}
	}
	
	/// <summary>
	/// Writes only when something changed; after a write error the store stays dirty, so the next
	/// Save tries again.
	/// </summary>
	public static void Save()
	{
		if (_modify)
		{
            // Every entry is serialized and the file is rewritten in full, not patched.
            string text = TextParser.SaveIni(_dict);
			try
			{
				System.IO.File.WriteAllText(_pathname, text);
				_modify = false;
			}
			catch (System.Exception)
			{
			}
		}
	}

	public static void Remove(string key)
	{
		// Removing a key that is absent still marks the store dirty, so the next Save rewrites the
		// file.
		_dict.Remove(key);
		_modify = true;
	}

	public static int GetInt(string key, int def_value)
	{
		return StringDictUtils.GetInt(_dict, key, def_value);
	}
	
	public static void SetInt(string key, int value)
	{
		_dict[key] = value.ToString();
		_modify = true;
	}

	public static long GetLong(string key, long def_value)
	{
		return StringDictUtils.GetLong(_dict, key, def_value);
	}
	
	public static void SetLong(string key, long value)
	{
		_dict[key] = value.ToString();
		_modify = true;
	}

	public static string GetString(string key, string def_value)
	{
		return StringDictUtils.GetString(_dict, key, def_value);
	}
	
	public static void SetString(string key, string value)
	{
		_dict[key] = value.ToString();
		_modify = true;
	}

	public static float GetFloat(string key, float def_value)
	{
		return StringDictUtils.GetFloat(_dict, key, def_value);
	}
	
	public static void SetFloat(string key, float value)
	{
		_dict[key] = value.ToString();
		_modify = true;
	}

	public static bool GetBoolean(string name, bool defaultValue)
	{
		// Booleans are stored as the ints 1 and 0; any nonzero stored int reads as true.
		return GetInt(name, defaultValue ? 1 : 0) != 0;
	}
	
	public static void SetBoolean(string name, bool value)
	{
		SetInt(name, value ? 1 : 0);
	}
	
	/// <summary>
	/// Only public instance int, bool and float fields not starting with "_" are read, under keys
	/// "name.field"; the current value is the default.
	/// </summary>
	public static void LoadObject(string name, object obj)
	{
		object value = null;
		
		foreach (var field in GetFields(obj))
		{
			if (field.Name.StartsWith("_"))
			{
				continue;
			}

			var key = name + "." + field.Name;
			var old_value = field.GetValue(obj);
			if (field.FieldType == typeof(int))
			{
				value = GetInt(key, (int)old_value);
			}
			else if (field.FieldType == typeof(bool))
			{
				value = GetBoolean(key, (bool)old_value);
			}
			else if (field.FieldType == typeof(float))
			{
				value = GetFloat(key, (float)old_value);
			}
			else
			{
				// Fields of other types are left untouched and are not written back.
				continue;
			}
			
			field.SetValue(obj, value);
		}
	}
	
	/// <summary>
	/// prefix_has further limits saving to fields whose names start with it.
	/// </summary>
	public static void SaveObject(string name, object obj, string prefix_has = null)
	{
		foreach (var field in GetFields(obj))
		{
			if (field.Name.StartsWith("_"))
			{
				continue;
			}
			
			if (prefix_has != null && !field.Name.StartsWith(prefix_has))
			{
				continue;
			}

			var key = name + "." + field.Name;
			object value = field.GetValue(obj);
			if (field.FieldType == typeof(int))
			{
				SetInt(key, (int)value);
			}
			else if (field.FieldType == typeof(bool))
			{
				SetBoolean(key, (bool)value);
			}
			else if (field.FieldType == typeof(float))
			{
				SetFloat(key, (float)value);
			}
		}
	}

	static System.Reflection.FieldInfo[] GetFields(object obj)
	{
		// Only public instance fields are returned, so properties and static fields are never
		// loaded or saved.
		return obj.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
	}
}
