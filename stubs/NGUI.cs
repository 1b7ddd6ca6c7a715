// Stand-in for the NGUI UI library's widgets: a label's text and colour and a sprite's name, kept and not drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public Color32 color;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}
