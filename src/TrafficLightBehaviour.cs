using UnityEngine;

public class TrafficLightBehaviour : MonoBehaviour
{
	#region private members

    /// <summary>
    /// The game object of the red traffic light.
    /// </summary>
    GameObject cachedRedLight;

    /// <summary>
    /// The game object of the green traffic light.
    /// </summary>
    GameObject cachedGreenLight;

    #endregion

    #region public - properties

    /// <summary>
    /// Get the game object of the red traffic light.
    /// </summary>
    /// <returns></returns>
    public GameObject RedLight
    {
        get
        {
            // The child is looked up once and then cached. If the child object is missing,
            // gameObject throws here.
            if (null == cachedRedLight)
            {
                cachedRedLight = this.transform.FindChild("red_mov").gameObject;
            }

            return cachedRedLight;
        }
    }

    /// <summary>
    /// Get the game object of the green traffic light.
    /// </summary>
    /// <returns></returns>
    public GameObject GreenLight
    {
        get
        {
            if (null == cachedGreenLight)
            {
                // The green light is the child named "blue_mov", so renaming either child in the
                // prefab breaks this lookup.
                cachedGreenLight = this.transform.FindChild("blue_mov").gameObject;
            }

            return cachedGreenLight;
        }
    }

    #endregion

    #region public - methods

    public void BecomeRed()
    {
        // Both lights are always switched together, so exactly one of them is shown after either
        // call.
        RedLight.active = true;
        GreenLight.active = false;
    }

    public void BecomeGreen()
    {
        RedLight.active = false;
        GreenLight.active = true;
    }

    #endregion
}
