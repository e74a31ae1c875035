/*
 * Reads and writes the text of the sibling tk2dTextMesh.
 */
using UnityEngine;

public class MLabel : MonoBehaviour {
	public string text {
		get { return GetComponent<tk2dTextMesh>().text; }
		set { GetComponent<tk2dTextMesh>().text = value; }
	}
}
