/// <summary>
/// Fixed step of the thrown props' flight: a frame is integrated in steps of at most DELTA_TIME
/// (the same 0.02 s as Prop.DELTA_TIME and the physics step).
/// </summary>
public static class FrameControl
{
    public const float DELTA_TIME = 0.02f;
}
