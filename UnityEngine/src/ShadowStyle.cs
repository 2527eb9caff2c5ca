/*
 * Draws a label with a drop shadow using IMGUI, so Draw belongs in OnGUI. The shadow style copies
 * the text style and differs only in colour and content offset, and it is drawn first so the text
 * sits on top.
 */
using UnityEngine;

public class ShadowStyle
{
	GUIStyle _text_style;
	GUIStyle _shadow_style;
	
	public ShadowStyle(Color textColor, TextAnchor aligment, int fontSize, bool wordWrap, Color shadowColor, Vector2 offset)
	{
		_text_style = new GUIStyle();
		_text_style.normal.textColor = textColor;
		_text_style.alignment = aligment;
		_text_style.fontSize = fontSize;
		_text_style.wordWrap = wordWrap;
		
		_shadow_style = new GUIStyle(_text_style);
		_shadow_style.normal.textColor = shadowColor;
		_shadow_style.contentOffset = offset;
	}
	
	public void Draw(Rect rc, string str)
	{
		GUI.Label(rc, str, _shadow_style);
		GUI.Label(rc, str, _text_style);
	}
}
