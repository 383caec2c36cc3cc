namespace Misc
{
    /// <summary>
    /// Cheap replacements for Mathf. Startup.Awake calls Init once, before anything else runs, so
    /// the helpers are ready when the first scene starts; a second call does nothing.
    /// </summary>
    public static class CheapMathf
    {
        private static bool m_Inited = false;

        public static void Init()
        {
            if (m_Inited)
            {
                return;
            }
            m_Inited = true;
        }
    }
}
