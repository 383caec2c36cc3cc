/// <summary>
/// Unity layers of scene objects that are not collision layers (EnmCollisionLayer).
/// </summary>
public enum Layer_Mask
{
    // The layer EnmCollisionLayer leaves free; it meets the car bodies (10, 25) and no head or tail.
    LM_Other = 11,
}
