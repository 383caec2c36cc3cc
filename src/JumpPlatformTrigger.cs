using UnityEngine;
public class JumpPlatformTrigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Flags the vehicle of any car entering the pad; the vehicle is expected to consume and reset
    /// TriggerPlatform.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Car car = Misc.CarUtil.FindCarInCollision(other);
        if (car != null)
            car.vehicle.TriggerPlatform = true;

    }
}
