/*
 * Each getter makes its material only when the cached field tests as null, which includes a
 * destroyed material, and otherwise returns the same cached instance.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// Materials shared by all graphics, made on first use.
    /// </summary>
    public static class GraphicAssets
    {
        private static Material s_Double;
        private static Material s_Gray;

        public static Material doubleGraphicMaterial
        {
            get { return s_Double != null ? s_Double : (s_Double = new Material { name = "UI/DoubleSide" }); }
        }

        public static Material grayGraphicMaterial
        {
            get { return s_Gray != null ? s_Gray : (s_Gray = new Material { name = "UI/Gray" }); }
        }
    }
}
