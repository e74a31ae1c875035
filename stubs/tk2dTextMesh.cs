// Stand-in for 2D Toolkit's text mesh: keeps the text and its colour. Nothing is drawn here; the example's
// `show` prints the texts on screen.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1, 1, 1);
}
