// Stand-in for the 2D terrain plug-in: lays a terrain's top edge as points, raises random hills on it and
// hands the edge to the object's EdgeCollider2D. The texture and material settings are only kept: no
// mesh is made, as nothing renders here.
using System;
using UnityEngine;

public class TerrainEditor2D : MonoBehaviour {
	public float Width, Height, RndHeight, RndAmplitude, TextureSize, LeftFixedPoint, RightFixedPoint, CapTextureTiling;
	public int RndHillsCount;
	public bool FixSides;
	public Material MainMaterial;
	const int pointsPerUnit = 4;
	Vector2[] edge;

	// A flat top edge at RndHeight, Width wide.
	public void CreateTerrain() {
		edge = new Vector2[(int)(Width * pointsPerUnit) + 1];
		for (int i = 0; i < edge.Length; i++) {
			edge[i] = new Vector2((float)i / pointsPerUnit, RndHeight);
		}
	}

	// Smooth hills of up to RndAmplitude, each inside the edge so the ends stay put.
	public void RandomizeTerrain() {
		float half = Width / RndHillsCount;
		for (int h = 0; h < RndHillsCount; h++) {
			float centre = UnityEngine.Random.Range(half, Width - half);
			float top = UnityEngine.Random.Range(0f, RndAmplitude);
			for (int i = 0; i < edge.Length; i++) {
				float d = Math.Abs(edge[i].x - centre) / half;
				if (d < 1) edge[i].y = Math.Max(edge[i].y, RndHeight + top * (1 + Mathf.Cos(d * Mathf.PI)) / 2);
			}
		}
		if (FixSides) {
			edge[0].y = LeftFixedPoint;
			edge[edge.Length - 1].y = RightFixedPoint;
		}
	}

	// A terrain that was never created keeps a flat edge, as laid in the editor.
	public void UpdateCollider() {
		if (edge == null) CreateTerrain();
		GetComponent<EdgeCollider2D>().points = (Vector2[])edge.Clone();
	}
}
