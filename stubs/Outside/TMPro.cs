// Stand-in for TextMeshPro (plain: keeps text, colour and font, draws nothing).
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : Object { }

	public class TMP_Text : UnityEngine.UI.MaskableGraphic
	{
		public string text = "";
		public TMP_FontAsset font;
		/// <summary>
		/// Does nothing here.
		/// </summary>
		public void UpdateFontAsset() { }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
