namespace Misc
{
    /// <summary>
    /// Cheap replacements for Mathf. Startup.Awake calls Init before anything else runs; no caller
    /// uses a table of it, so there is nothing to build.
    /// </summary>
    public static class CheapMathf
    {
        public static void Init()
        {
        }
    }
}
