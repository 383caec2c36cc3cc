using Misc;
using UnityEngine;

/// <summary>
/// Send messages (e.g., OnCollision) to parent monsters.
/// In this way, each collision of child game objects can be treated as the collision of parent monsters.
/// </summary>
public class CollisionMessageForwarder : MonoBehaviour
{
    private BaseMonsterBehaviour monsterComponent;

    /// <summary>
    /// Walks up from this object, including itself, and caches the first monster found. While none
    /// is found, every access searches again.
    /// </summary>
    public BaseMonsterBehaviour MonsterComponent
    {
        get
        {
            if (monsterComponent == null)
            {
                for (var parent = transform; parent != null; parent = parent.parent)
                {
                    var monster = parent.GetComponent<BaseMonsterBehaviour>();
                    if (monster != null)
                    {
                        monsterComponent = monster;
                        break;
                    }
                }
            }
            return monsterComponent;
        }
    }

    /// <summary>
    /// Other colliders are ignored unless they sit under a car's "collision" child.
    /// </summary>
    protected void OnCollision(Collider other)
    {
        var car = CarUtil.FindCarInCollision(other);
        // The colliding car should be a player-controlled car
        if (car != null && MonsterComponent != null)
        {
            // Without a receiver on the monster this is a silent no-op, not an error.
            MonsterComponent.SendMessage("OnCollision", car,
                SendMessageOptions.DontRequireReceiver);
        }
    }
}
