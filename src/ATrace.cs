using UnityEngine;

/// <summary>
/// Trace lines for situations worth noticing but not errors.
/// </summary>
public static class ATrace
{
    public static void Say(string message)
    {
        Debug.Log(message);
    }
}
