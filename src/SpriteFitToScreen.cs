/*
 * On each enable, stretches this object's sprite to a world height of the main camera's
 * orthographicSize times scaleFit, and to a width matching the screen's aspect.
 */
using UnityEngine;

/// <summary>
/// Sprite Fit to screen.....
/// </summary>
public class SpriteFitToScreen : MonoBehaviour
{
    public float scaleFit = 3.53f;

    void OnEnable()
    {
        ResizeSpriteToScreen();
    }

    void ResizeSpriteToScreen()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr == null)
            return;

        transform.localScale = new Vector3(1, 1, 1);

        float width = sr.sprite.bounds.size.x;
        float height =  sr.sprite.bounds.size.y;

        float worldScreenHeight = Camera.main.orthographicSize * scaleFit;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width ;

        // Example: size 5 gives height 17.65; at 1920 by 1080 the width is 31.38, so a 10 by 5
        // sprite scales by 3.138 and 3.53.
        transform.localScale = new Vector3(worldScreenWidth / width, worldScreenHeight / height, 1);
    }
}
