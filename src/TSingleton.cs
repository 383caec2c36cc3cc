/*
 * Gives one lazily created T per type argument: Nested's static constructor builds it on the first
 * read of Instance, and the runtime runs a static constructor only once.
 */
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// TSingleton
/// Implement singleton pattern.
/// </summary>
public class TSingleton<T> where T : class, new()
{
    private class Nested
    {
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "ForSingleton")]
        static Nested()
        {
            Instance = new T();
        }
        internal static readonly T Instance;
    }

    public static T Instance
    {
        get { return Nested.Instance; }
    }
}
