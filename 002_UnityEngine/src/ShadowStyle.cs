using UnityEngine;

public class ShadowStyle
{
	GUIStyle _style1;
	GUIStyle _style2;
	
	public ShadowStyle(Color textColor, TextAnchor aligment, int fontSize, bool wordWrap, Color shadowColor, Vector2 offset)
	{
		_style1 = new GUIStyle();
		_style1.normal.textColor = textColor;
		_style1.alignment = aligment;
		_style1.fontSize = fontSize;
		_style1.wordWrap = wordWrap;
		
		_style2 = new GUIStyle(_style1);
		_style2.normal.textColor = shadowColor;
		_style2.contentOffset = offset;
	}
	
	/// <summary>
	/// The shadow is drawn first so the main text is painted over it.
	/// </summary>
	public void Draw(Rect rc, string str)
	{
		GUI.Label(rc, str, _style2);
		GUI.Label(rc, str, _style1);
	}
}
