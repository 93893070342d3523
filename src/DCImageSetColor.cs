/*
 * Sets a fixed color on a UI Image on enable and, with everyFrame, on every Update, so any other
 * change is undone by the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCImageSetColor : MonoBehaviour
{
	public Image img;
	public Color startColor;
	public bool everyFrame;

	void OnEnable()
	{
		if( img == null ) img = this.gameObject.GetComponent<Image>();
		img.color = startColor;
	}
	void Update()
	{
		if( everyFrame ) img.color = startColor;
	}
}
