/*
 * Picks a sprite from spriteSeq for a SpriteRenderer by a curve of time since enable mapped to a
 * 0..1 share of the sequence. randomStart delays the start by up to the curve's last key time.
 */
using UnityEngine;

//--GameObject Anim
public class DCSpriteSeqAnim : MonoBehaviour
{
	public Sprite[] spriteSeq;
	public AnimationCurve animCurve;
	public bool randomStart;

	public SpriteRenderer sprite;

	float startTime;

	void OnEnable()
	{
		startTime = Time.time;
		if( randomStart )
		{
			startTime += Random.Range( 0, animCurve[ animCurve.length - 1].time );
		}
	}
	void Update()
	{
		float val = animCurve.Evaluate( Time.time - startTime );

		// The index is floor(value × count) clamped to the array, so values at or past 1 stay on
		// the last sprite.
		sprite.sprite = spriteSeq[ Mathf.Clamp(
			Mathf.FloorToInt(
				val * spriteSeq.Length
			),
			0,
			spriteSeq.Length - 1
		) ];
	}
}
