/*
 * Plays a sprite sequence on a UI Image, with the curve mapping scaled time since enable, times
 * animSpeed, to a 0..1 share of the sequence.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCImageSeqAnim : MonoBehaviour
{
	public Sprite[] spriteSeq;
	public AnimationCurve animCurve;
	public Image imgSprite;
	public float animSpeed = 1f;

	float startTime;

	void OnEnable()
	{
		startTime = Time.time;
	}
	void Update()
	{
		float val = animCurve.Evaluate( ( Time.time - startTime ) * animSpeed );

		// E.g. 8 sprites and curve value 0.5 give index 4; value 1 gives 8, which is clamped to
		// the last index, 7.
		imgSprite.sprite = spriteSeq[ Mathf.Clamp(
			Mathf.FloorToInt(
				val * spriteSeq.Length
			),
			0,
			spriteSeq.Length - 1
		) ];
		// Resizes the Image to each sprite's own size every frame.
		imgSprite.SetNativeSize();
	}
}
