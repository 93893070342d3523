using UnityEngine;

public class CanvasMesh : MonoBehaviour {
	public CanvasRenderer CanvasRenderer;
	public Material Material;
	private Mesh mesh;
	public Vector3[] newVertices;
	public Vector2[] newUV;
	public int[] newTriangles;

	// Use this for initialization
	void Start () {
		mesh = new Mesh();

		CanvasRenderer.SetMaterial(Material, null);
	}
	
	// Update is called once per frame
	void Update () {
		// The mesh is rebuilt every frame from the public arrays, so edits to them show next
		// frame.
		mesh.Clear();
		mesh.vertices = newVertices;
		mesh.uv = newUV;
		mesh.triangles = newTriangles;
		CanvasRenderer.SetMesh(mesh);
	}
}
