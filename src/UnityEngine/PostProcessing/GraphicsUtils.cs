namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        /// <summary>
        /// Destroys an engine object, such as a material that MaterialFactory made.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
