/*
 * Holds the canvas's shared state and an on-screen error banner. Init runs on each enable and logs
 * an error. SetError formats text that OnGUI draws full-screen in red until ClearError nulls it.
 * UpdateUI reads the flag, helper and language tables declared here, and returns early unless
 * _valid is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/*
 * 用于在编辑器mode模式下，加载prefab的资源；例如语言文字，图片等资源
 */
public partial class EditModeRootCanvas : MonoBehaviour, IResourceLoader
{
	void OnEnable()
    {
        Init();
	}
	/// <summary>
	/// Draws any pending error in large red text across the whole screen.
	/// </summary>
	void OnGUI()
    {
        if (_error_text != null)
        {
            if (_error_style == null)
            {
                // The style is built once on first draw, because GUI.skin can only be read inside
                // OnGUI.
                _error_style = new GUIStyle(GUI.skin.label);
                _error_style.fontSize = 40;
                _error_style.normal.textColor = Color.red;
                _error_style.alignment = TextAnchor.MiddleCenter;
            }
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), _error_text, _error_style);
        }
	}


    /// <summary>
    /// This logs an error every time the component is enabled.
    /// </summary>
    void Init()
    {
        Log.LogError("EditModeRootCanvas must run in edit-mode! go:{0}", name);
    }


    #region error log
    private string _error_text;
    private GUIStyle _error_style;
    private bool _valid;
    private IResourceHelper _helper;

    /// <summary>
    /// _init_langs is the prefab's own text saved by UpdateUI. For cn, _langs is that same
    /// dictionary, and LangFromId reads it.
    /// </summary>
    private Dictionary<string, string> _init_langs;
    private Dictionary<string, string> _langs;
    private void SetError(string fmt, params object[] args)
    {
        _error_text = string.Format(fmt, args);
    }
    private void ClearError()
    {
        _error_text = null;
    }
    #endregion 
}
