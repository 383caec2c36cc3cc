/*
 * Turns this object each frame toward the player's HeroCar around the vertical axis only, so it
 * yaws without tilting. The car's transform and the child renderer are looked up lazily and then
 * cached.
 */
using UnityEngine;

/// <summary>
/// The game object, which is expected to face toward the local-player horizontally.
/// </summary>
public class HorizontallyLocalPlayerFacingBehaviour : MonoBehaviour
{
    private Transform cachedTransform;
    private Transform cachedlocalPlayerTransform;
    private Renderer cachedRenderer;

    public Transform LocalPlayerTransform
    {
        get
        {
            // FindObjectOfType scans the scene, and it runs again on each access until a HeroCar
            // exists; after that the cached transform is reused.
            if (null == cachedlocalPlayerTransform)
            {
                var playerCar = FindObjectOfType(typeof (HeroCar)) as HeroCar;
                if (playerCar != null)
                {
                    cachedlocalPlayerTransform = playerCar.transform;
                }
            }
            return cachedlocalPlayerTransform;
        }
    }

    private Renderer Renderer
    {
        get
        {
            if (null == cachedRenderer)
            {
                cachedRenderer = GetComponentInChildren<Renderer>();
            }
            return cachedRenderer;
        }
    }

    protected void Start()
    {
        cachedTransform = transform;
    }

    protected void Update()
    {
        // Rotate only if both this object and the player car are visible.
        if (LocalPlayerTransform != null && Renderer.enabled)
        {
            // The target takes this object's own height, so LookAt produces a purely horizontal
            // turn.
            var lookAt = new Vector3(cachedlocalPlayerTransform.position.x, cachedTransform.position.y,
                cachedlocalPlayerTransform.position.z);
            cachedTransform.LookAt(lookAt, Vector3.up);
        }
    }
}
