/*
 * Unity gizmo hook that draws the vehicle partition grid only when the config flag is on and the
 * partition exists.
 */
using UnityEngine;

public class WorldPartitionGizmos : MonoBehaviour
{
    public WorldPartitionGizmos()
    {
    }

    protected void OnDrawGizmos()
    {
        if (SystemConfig.Instance.GizmosWorldPartition
            && null != RaceTrack.RaceWorld.Instance.PartitionOfVehicle)
        {
            RaceTrack.RaceWorld.Instance.PartitionOfVehicle.OnDrawGizmos();
        }
    }
}
