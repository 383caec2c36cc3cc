using UnityEngine;

public class RaceLineRootTool : MonoBehaviour
{
    /// <summary>
    /// This name will be shown to users in UGUI.
    /// </summary>
    public string RaceTrackName = string.Empty;

    /// <summary>
    /// Each of the four arrays starts with three zero entries.
    /// </summary>
    public float[] TimeLength1Array = new float[3];
    public float[] TimeLength2Array = new float[3];
    public float[] DistBias1Array = new float[3];
    public float[] DistBias2Array = new float[3];
}
