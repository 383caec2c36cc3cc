/*
 * Creates a component on its own GameObject; CollectGarbage logs a message and starts a coroutine
 * that waits two frames.
 */
using UnityEngine; 
using System.Collections;

public class GC : MonoBehaviour {

    public static GC Create() {
        GC gc = new GameObject("GC").AddComponent<GC>();

        return gc;
    }

    public void CollectGarbage( ) {
        Debug.Log("Collect Gargabe!");
        StartCoroutine("UnLoadAssets");
    }

    IEnumerator UnLoadAssets( ) {
        yield return 0;
        yield return 0;
    }
}
