/// <summary>
/// Brings up the game's core services and global physics settings, and tears them down again. Init
/// starts CollisionLayer first and stores its result in bInit, then sets gravity to 9.8 downward,
/// edits the layer collision matrix, locks rotation to landscape and starts SoundManager and
/// CollisionCenter. Shutdown clears bInit and then stops CollisionCenter, CollisionLayer and
/// SoundManager. Each frame, Update drives InputManager, while UpdatePhysx forwards to
/// CollisionCenter only after a successful Init.
/// </summary>
internal class Engine {
    private static bool bInit;
    public Engine() {
    }
    public static bool Init() {
        // Only this result is returned. The setup below runs even when it is false, but
        // UpdatePhysx then stays disabled.
        Engine.bInit = CollisionLayer.Instance.Init();
        UnityEngine.Physics.gravity = new UnityEngine.Vector3(0.0f, -9.8f, 0.0f);
        UnityEngine.Physics.IgnoreLayerCollision(10, 13, true);
        UnityEngine.Physics.IgnoreLayerCollision(25, 13, true);
        UnityEngine.Physics.IgnoreLayerCollision(12, 13, true);
        UnityEngine.Physics.IgnoreLayerCollision(12, 12, true);
        UnityEngine.Physics.IgnoreLayerCollision(12, 8, true);
        UnityEngine.Physics.IgnoreLayerCollision(10, 10, true);
        UnityEngine.Physics.IgnoreLayerCollision(25, 25, true);
        UnityEngine.Physics.IgnoreLayerCollision(10, 25, true);
        UnityEngine.Physics.IgnoreLayerCollision(25, 12, true);
        UnityEngine.Physics.IgnoreLayerCollision(15, 8, true);
        UnityEngine.Physics.IgnoreLayerCollision(16, 8, true);
        UnityEngine.Physics.IgnoreLayerCollision(16, 15, true);
        UnityEngine.Physics.IgnoreLayerCollision(18, 9, true);
        int num = 0;
        // Layer 19 first ignores every layer from 0 to 28, and the four calls after the loop
        // re-enable chosen pairs. Those calls must come after the loop or it would overwrite them.
        // Layers 29 to 31 are not touched.
        do {
            UnityEngine.Physics.IgnoreLayerCollision(19, num, true);
            ++num;
        } while (num < 29);
        UnityEngine.Physics.IgnoreLayerCollision(19, 9, false);
        UnityEngine.Physics.IgnoreLayerCollision(19, 14, false);
        UnityEngine.Physics.IgnoreLayerCollision(19, 12, false);
        UnityEngine.Physics.IgnoreLayerCollision(19, 22, false);
        int i;
        // Layer 24 follows the same pattern: it ignores layers 0 to 28, and then three pairs are
        // re-enabled.
        for (i = 0; i < 29; ++i)
            UnityEngine.Physics.IgnoreLayerCollision(24, i, true);
        UnityEngine.Physics.IgnoreLayerCollision(24, 9, false);
        UnityEngine.Physics.IgnoreLayerCollision(24, 14, false);
        UnityEngine.Physics.IgnoreLayerCollision(24, 22, false);
        Engine.EnableAutoRotate();
        SoundManager.Instance.Init();
        CollisionCenter.Instance.Init();
        return Engine.bInit;
    }
    public static void Shutdown() {
        // Cleared first, so UpdatePhysx stops forwarding before the collision services shut down.
        Engine.bInit = false;
        CollisionCenter.Instance.Shutdown();
        CollisionLayer.Instance.Shutdown();
        SoundManager.Instance.Shutdown();
    }
    public static void EnableAutoRotate() {
        UnityEngine.iPhoneKeyboard.autorotateToPortrait = false;
        UnityEngine.iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        UnityEngine.iPhoneKeyboard.autorotateToLandscapeLeft = true;
        UnityEngine.iPhoneKeyboard.autorotateToLandscapeRight = true;
    }
    public static void DisableAutoRotate() {
        UnityEngine.iPhoneKeyboard.autorotateToPortrait = false;
        UnityEngine.iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        UnityEngine.iPhoneKeyboard.autorotateToLandscapeLeft = false;
        UnityEngine.iPhoneKeyboard.autorotateToLandscapeRight = false;
    }
    public static void Update() {
        InputManager.Instance.Update();
    }
    public static void UpdatePhysx() {
        if (!Engine.bInit)
            return;
        CollisionCenter.Instance.UpdatePhysx();
    }
}
