/*
 * Graphics helpers for the post-processing stack; Destroy removes an engine object.
 */
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Object.Destroy(obj);
        }
    }
}
