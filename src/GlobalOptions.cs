/// <summary>
/// Switches shared by the editor tools.
/// </summary>
public class GlobalOptions
{
    private static GlobalOptions s_Instance;

    private GlobalOptions()
    {
        ShouldDrawRaceLine = true;
    }

    public static GlobalOptions Instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = new GlobalOptions();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Whether RaceEdgeTool draws the lane of each racing-line edge.
    /// </summary>
    public bool ShouldDrawRaceLine { get; set; }
}
