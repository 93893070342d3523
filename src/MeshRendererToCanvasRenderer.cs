/*
 * Copies a sibling MeshFilter's mesh and MeshRenderer's materials into the CanvasRenderer late in
 * every frame, so the mesh draws as UI. On disable it clears the canvas renderer.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasRenderer))]
[ExecuteInEditMode]
public class MeshRendererToCanvasRenderer : MonoBehaviour {
	void LateUpdate() {
		var filter = GetComponent<MeshFilter>();
		var renderer = GetComponent<MeshRenderer>();
		var canvasRenderer = GetComponent<CanvasRenderer>();

		var mesh = filter.sharedMesh;
		canvasRenderer.SetMesh(mesh);
		var materials = renderer.sharedMaterials;
		// The material slot count is resized only when it differs from the renderer's array
		// length, then each slot is filled by index.
		if (canvasRenderer.materialCount != materials.Length) {
			canvasRenderer.materialCount = materials.Length;
		}
		for (int i = 0; i < materials.Length; ++i) {
			canvasRenderer.SetMaterial(materials[i], i);
		}
	}

	void OnDisable() {
		var canvasRenderer = GetComponent<CanvasRenderer>();
		canvasRenderer.SetMesh(null);
		canvasRenderer.Clear();
	}
}
