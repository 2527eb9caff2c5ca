/*
 * Bundles one panel's canvas object and UI components; PanelInfoBehaviour stores it on that object
 * so UIChain can map a clicked object back to its panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace mygui2
{
	public class PanelInfo
	{
		public GameObject go;
		public RectTransform rt;
		public Canvas canvas;
		public CanvasGroup group;
		public CanvasScaler scaler;
		public GraphicRaycaster ray;
		public IPanel panel;
	}

	[DisallowMultipleComponent]
	public class PanelInfoBehaviour : MonoBehaviour
	{
		public PanelInfo info;
	}
}
