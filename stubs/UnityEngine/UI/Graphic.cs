// Stand-in for UnityEngine.UI (engine UI): Graphic, Text, Image (plain data holders, no drawing).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;
        float m_Fill = 1f;
        public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }

        public void SetNativeSize()
        {
            // The factor 100 is fixed here; Unity takes it from the canvas's reference pixels per
            // unit.
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size * (100f / sprite.pixelsPerUnit);
        }
    }
}
