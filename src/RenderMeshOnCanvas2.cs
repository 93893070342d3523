using UnityEngine;
using System.Collections.Generic;

#if UNITY_5 || UNITY_5_3_OR_NEWER
	[ExecuteInEditMode]
	public class RenderMeshOnCanvas2 : MonoBehaviour {

	    public Material material;

	    void Update() {
	        Mesh sharedMesh = GetComponent<MeshFilter>().sharedMesh;
	        CanvasRenderer canvasRenderer = GetComponent<CanvasRenderer>();

	        Vector3[] vertices = sharedMesh.vertices;
	        int[] triangles = sharedMesh.triangles;
	        Vector3[] normals = sharedMesh.normals;
	        Vector2[] uv = sharedMesh.uv;

	        List<UIVertex> quads = new List<UIVertex>();
	        for (int i = triangles.Length - 1; i >= 0; --i) {
	            UIVertex uiVertex = new UIVertex() {
	                position = vertices[triangles[i]],
	                uv0 = uv[triangles[i]],
	                normal = normals[triangles[i]]
	            };

	            quads.Add(uiVertex);

	            if (i % 3 == 0) {
	                quads.Add(uiVertex);
	            }
	        }
	            
	        canvasRenderer.Clear();
	        canvasRenderer.SetMaterial(material, null);
	        canvasRenderer.SetVertices(quads);
	    }

	    void OnDisable() {
	        CanvasRenderer canvasRenderer = GetComponent<CanvasRenderer>();
	        canvasRenderer.Clear();

	    }
	}
#endif
