/*
 * Holds the client's runtime settings as a MonoBehaviour: area and language identifiers, switches
 * for local resource and DLL sources, trace flags and texture quality. Init keeps the inspector
 * values in the editor. In a built player it clears the identifiers, turns the local-source
 * switches off and leaves only game-state and network tracing on. The static res_url is the base
 * that every URL property prefixes, so it must be assigned before they are read. LoadConfig and
 * SaveConfig persist the instance through MyPlayerPrefs under the key "config".
 */
using UnityEngine;


public class Config : MonoBehaviour
{
    public static string res_url;
    public string _area_id = string.Empty;
    public string _ly_name = "kl";
    public string _ly_id = string.Empty;
    public string _device_location_id = "CN";
    public string _device_lang_id = "zh";
    public string _local_version;
    public bool _use_last_loc_lang = true;
    public bool _check_lang_support = true;
    public int preview_version;

    // file
    public bool _use_local_res_url = true;
    public bool _use_local_dll_base = true;
    public bool _use_local_dll_plugin = true;

    // log
    public bool trace_game_state = false;
    public bool trace_net = false;
    public bool trace_bin_sndrcv = false;
    public bool trace_encdec_detail = false;
    public bool trace_www = false;
    public bool trace_ui = false;
    public bool trace_ui_create = false;
    public bool trace_prefab_ab = false;
    public bool trace_sceneRes_ab = false;
    public bool trace_anim_ab = false;
    public bool trace_obj_model = false;

    // texture quality
    public int tex_quality = 1;

    public void Init()
    {
        if (Application.isEditor)
        {
        }
        else
        {
            _ly_name = null;
            _device_location_id = null;
            _device_lang_id = null;
            _local_version = null;
            _use_last_loc_lang = true;
            _check_lang_support = true;

            _use_local_res_url = false;
            _use_local_dll_base = false;
            _use_local_dll_plugin = false;
            // SetAllTraceOff does not touch these asset-bundle and model flags, so they are
            // cleared here separately.
            trace_prefab_ab = false;
            trace_sceneRes_ab = false;
            trace_anim_ab = false;
            trace_obj_model = false;

            tex_quality = 1;

            preview_version = BuilderConfig.preview_version;
            // Tracing is reset before the two re-enables below; swapping the order would leave
            // game-state and network tracing off.
            SetAllTraceOff();
            trace_game_state = true;
            trace_net = true;
        }
    }

    public void SetAllTraceOff()
    {
        trace_game_state = false;
        trace_net = false;
        trace_bin_sndrcv = false;
        trace_encdec_detail = false;
        trace_www = false;
        trace_ui = false;
        trace_ui_create = false;
    }

    // asset bundles
    public static string ShareAssetbundlesUrl
    {
        get
        {
            // With res_url "res/", this gives "res/share_assetbundles/" followed by the OS name
            // and a slash; a null res_url concatenates as empty.
            return res_url + ShareAssetPath + "/" + BuilderConfig.os_name + "/";
        }
    }

    // asset bundles
    public static string PrivateAssetbundlesUrl(string path_name)
    {
        return res_url + path_name + "/" + BuilderConfig.os_name + "/";
    }

    public static string ShareAssetPath
    {
        get
        {
            return "share_assetbundles";
        }
    }

    public static string ServerVersionConfigUrl
    {
        get
        {
            return res_url + "config.txt";
        }
    }

    public void LoadConfig()
    {
        Log.LogGameState("Config.LoadConfig");
        MyPlayerPrefs.LoadObject("config", this);
    }

    public void SaveConfig()
    {
        Log.LogGameState("Config.SaveConfig");
        MyPlayerPrefs.SaveObject("config", this);
    }
}
