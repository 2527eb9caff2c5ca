/*
 * Switches the UI language of an edit-mode canvas and serves localized strings, sprites, textures
 * and fonts to UI components as an IResourceLoader. UpdateUI acts only when lang_id differs from
 * the last applied value. It can snapshot the current strings through _helper.SaveResource, then
 * builds the string table: cn reuses that snapshot, while other languages read two
 * language-suffixed ini files, the second merged into the first. It then raises OnLangIDChange,
 * and ReloadResource has every IResourceOwner under the canvas pull its resources again through
 * the FromId methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public partial class EditModeRootCanvas : MonoBehaviour, IResourceLoader
{
    public enum LangId
    {
        cn,
        en,
        arabic,
        [HideInInspector]
        _,
    }
    public LangId lang_id;
    public static System.Action<LangId> OnLangIDChange;

    /// <summary>
    /// Starts at the hidden sentinel, so the first UpdateUI call always sees a difference and
    /// applies lang_id.
    /// </summary>
    LangId _cur_lang_id = LangId._;

    void UpdateUI(bool bSave)
    {
        if (!_valid) { return; }
        // Repeated calls with an unchanged lang_id return here without reloading anything.
        if (_cur_lang_id == lang_id) { return;}
        _cur_lang_id = lang_id;
        
        var go = this.gameObject;
        string lpath = _helper.GetResUrl();
        if (bSave)
        {
            // _init_langs is refreshed only when bSave is true; the cn branch below reuses
            // whatever it last holds.
            _helper.SaveResource(go, out _init_langs);
        }

        if (lang_id == LangId.cn)
        {
            _langs = _init_langs;
        }
        else
        {
			var pathname = GetLangPathName(lpath + "android/share_data/lang/base_ui.txt", lang_id);
		    _langs = LoadLang(pathname);

		    pathname = GetLangPathName(lpath + "android/data/lang/game_ui.txt", lang_id);
		    // Reads into the same dictionary, so game_ui entries are added to the base_ui table
		    // rather than replacing it.
		    LoadLang(pathname, _langs);
        }

        if (OnLangIDChange != null)
        {
            OnLangIDChange(lang_id);
        }

        ReloadResource(go);
    }
	/// <summary>
	/// For any language but cn, inserts "--l" plus the lowercase enum name before the extension,
	/// e.g. "lang/game_ui.txt" with en becomes "lang/game_ui--len.txt"; cn paths come back
	/// unchanged.
	/// </summary>
	private static string GetLangPathName(string pathname, LangId lang_id)
	{
		if (lang_id != LangId.cn)
		{
            var extname = Path.GetExtension(pathname);
			pathname = Path.ChangeExtension(pathname, null) + "--l" + lang_id.ToString().ToLower() + extname;
		}
		return pathname;
	}

    private static Dictionary<string, string> LoadLang(string pathname, Dictionary<string, string> dict = null)
    {
        string text = File.ReadAllText(pathname);
        return TextParser.ParseIni(text, dict);
    }

    public Sprite SpriteFromId(Component comp, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        string path = id;
        string lang_pathname = GetLangPathName(path, lang_id);
        // Passes both the plain id and the language-suffixed path; _helper.LoadResource decides
        // which one is used.
        return _helper.LoadResource(path, lang_pathname, typeof(Sprite)) as Sprite;
    }
    public Texture TextureFromId(Component comp, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        string path = id;
        string lang_pathname = GetLangPathName(path, lang_id);
        return _helper.LoadResource(path, lang_pathname, typeof(Texture)) as Texture;
    }
    public Font FontFromId(Component comp, string id)
    {
        return _helper.LoadFont(id);
    }
    public string LangFromId(Component comp, string id)
    {
        string value;
        // A missing key is logged and shown wrapped in braces, e.g. id "title" displays as
        // "{title}", so untranslated labels stay visible.
        if (!_langs.TryGetValue(id, out value))
        {
            Log.LogError("LangFromId, lost id:{0}", id);
            value = "{" + id + "}";
        }
        return value;
    }
    public void ReloadResource(GameObject go)
    {
        var loader = this;
        var bhvs = new List<UIBehaviour>();
        // true includes inactive children, so hidden panels also reload their resources.
        go.GetComponentsInChildren(true, bhvs);
        foreach (var bhv in bhvs)
        {
            var comp = bhv as IResourceOwner;
            if (comp != null)
            {
                comp.LoadResource(loader);
            }
        }
    }
}
