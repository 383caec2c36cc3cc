/// <summary>
/// Level bits for NiLog.Log(string, int); a line is kept when NiLog.iDebug has all its bits. Plain
/// NiLog.Log uses level 1.
/// </summary>
public static class NiDebug
{
    public const int Profiler = 1 << 1;
}
