using UnityEngine;

/// <summary>
/// Effect object kept hidden in a prop (the cheat box's "expl_01") until the prop turns it on.
/// </summary>
public class TurnOn : MonoBehaviour
{
    /// <summary>
    /// Shows the effect and restarts its particle emitters.
    /// </summary>
    public void TurnOnEffect()
    {
        gameObject.SetActiveRecursively(true);
        foreach (EmitController emit in GetComponentsInChildren<EmitController>())
        {
            emit.doReset();
        }
    }
}
