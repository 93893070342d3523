/*
 * Assigns one material to every Image in images; a null entry throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetImageMaterial : MonoBehaviour {

	public Image[] images;

    public void SetRenderMat(Material mat)
    {
        for (int i = 0; i < images.Length; i++)
            images[i].material = mat;
    }
}
