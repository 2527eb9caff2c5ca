/*
 * Loads small text data files by trying three sources in turn: an optional gzip file in the
 * external asset folder, then a Resources text asset, then an optional second Resources name. It
 * returns null if none is found. The language file falls back from a language-specific name to a
 * generic built-in one. GetBundle loads an asset bundle from the same external folder into memory.
 */
using System;
using System.IO;
using UnityEngine;

// 本地数据加载
// 优先加载外部的
public static class LocalDataLoader
{
    // 冲外部加载并释放
    public static string Load_LocalLang(bool use_extern)
    {
        string fname = BuilderConfig.GetFnameWithLang("local_lang");
        // 包外文件
        string fpath1 = null;
        // Without use_extern the external path stays null, and LoadFile skips straight to the
        // built-in assets.
        if (use_extern)
            fpath1 = "share_data/lang/" + fname + ".txt.gz";
        // 内包资源名
        string fpath2 = "data/" + fname;
        // 那不行加载包体里的
        string fpath3 = "data/local_lang";
        // A lang_id of "cn" falls back to "data/local_lang"; any other id uses
        // "data/local_lang--len".
        if (BuilderConfig.lang_id != "cn")
            fpath3 = "data/local_lang--len";
        return LoadFile(fpath1, fpath2, fpath3);
    }

    public static string Load_WorldConfig(bool use_extern)
    {
        string fpath1 = use_extern ? "share_data/world_config.txt.gz" : null;
        string fpath2 = "data/world_config";
        return LoadFile(fpath1, fpath2);
    }

    public static AssetBundle GetBundle(string relPath)
    {
        AssetBundle cache = null;
        string externFolerPath = App.GetAssetPath();
        string abpath = Path.Combine(externFolerPath, relPath);
        // A missing file returns null without logging; a failed load is logged and rethrown.
        if (File.Exists(abpath))
        {
            byte[] bytes = File.ReadAllBytes(abpath);
            try
            {
                cache = AssetBundle.LoadFromMemory(bytes);
            }
            catch (Exception)
            {
                Log.LogError("LocalDataLoader load failed: {0}", relPath);
                throw;
            }
        }
        return cache;
    }

    // 获取按语种定制的小配置文件
    private static string LoadFile(string extern_name, string local_name, string local_name2 = null)
    {
        // 包外文件
        if (!string.IsNullOrEmpty(extern_name))
        {
            string abpath = App.GetAssetPath();
            abpath = Path.Combine(abpath, extern_name);
            if (File.Exists(abpath))
            {
                Log.LogInfo("load extern file:{0}", abpath);
                byte[] bytes = File.ReadAllBytes(abpath);

                // Once an external file exists, it is returned after decompression as UTF-8 text,
                // and the built-in names are not tried even if that text is empty.
                return ZipUtils.Decompress2(bytes, System.Text.Encoding.UTF8);
            }
        }

        // 包内文件
        if (!string.IsNullOrEmpty(local_name))
        {
            string str = LoadLocalFile(local_name);
            if (str != null)
                return str;
        }

        // 包内文件2
        if (!string.IsNullOrEmpty(local_name2))
        {
            string str = LoadLocalFile(local_name2);
            if (str != null)
                return str;

        }

        return null;
    }

    private static string LoadLocalFile(string local_name)
    {
        TextAsset ht = Resources.Load(local_name, typeof(TextAsset)) as TextAsset;
        if (ht != null)
        {
            Log.LogInfo("load local file:{0}", local_name);

            string str = ht.text;

            Resources.UnloadAsset(ht);
            return str;
        }
        return null;
    }
}
