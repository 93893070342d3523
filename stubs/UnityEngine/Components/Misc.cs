// Stand-in for UnityEngine (engine): Canvas, RenderSettings (plain data).
namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public static class RenderSettings
    {
        public static Material skybox;
    }
}
