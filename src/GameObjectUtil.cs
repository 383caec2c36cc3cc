/*
 * Creates empty objects with a pose under an optional parent, finds components under a named scene
 * object, and inserts a new empty parent above an object; CreateEmptyUnderTransform is the base
 * for both the insertion and the component helpers.
 */
using UnityEngine;

public class GameObjectUtil {
    /**
     * 默认情况下通过 GetComponentsInChildren<>() 取到的子对象里包含不可见的对象
     * 这样会导致一些 bug 比如 UIButton 遍历取得的对象里包含不可见的对象，
     * 会马上执行 OnStart() 方法，并且会触发 ExecuteAPI, 在回调后往自己父对象里添加
     * GameObject 时会造成 死锁。
     */
    public static T[] GetComponentsInChildren<T>(string name) where T : Component{

        // Find sees only active objects, and a missing one yields null rather than an empty array.
        GameObject go = GameObject.Find(name);
        if (go == null) return null;
        
        return go.GetComponentsInChildren<T>();
    }

   
    /**
     * 创建一个空对象
     */
    public static GameObject CreateEmptyUnderGameObject(Vector3 position, Quaternion rotation, 
                                                       string name, GameObject parent) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.rotation = rotation;
		if (parent != null) go.transform.parent = parent.transform;
		
		return go;
	}
	
	public static GameObject CreateEmptyUnderTransform(Vector3 localPosition, Quaternion localRotation, 
	                                                   string name, Transform parent) {
		GameObject go = new GameObject(name);
		
		// With a null parent the local pose arguments are ignored and the object stays at the
		// world origin with no rotation.
		if (parent != null) {
			go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			go.transform.localRotation = localRotation;
			// Parenting keeps world scale by altering localScale, so it is reset here to inherit
			// the parent's scale.
			go.transform.localScale = Vector3.one;
		}
		
		return go;
	}
	
	/** 插入一个新的父对象 */
	public static GameObject InsertEmtpyParent(GameObject go, string name) {
		return InsertEmtpyParent(go.transform, name);
	}
	
	public static GameObject InsertEmtpyParent(Transform transform, string name) {
		Transform parent = transform.parent;
		GameObject newParent = CreateEmptyUnderTransform(Vector3.zero, Quaternion.identity, name, parent);
		// The new parent sits on the old parent's frame, or on the world origin when there was
		// none, so the child keeps both its world and its local pose.
		transform.parent = newParent.transform;
		
		return newParent;
	}
	
	/** 在指定父对象下创建一个带组件的对象 */
	public static T InsertGameObject<T>(Vector3 localPosition, Quaternion localRotation, 
	                             string name, Transform parent) where T : Component {
		
		GameObject go = GameObjectUtil.CreateEmptyUnderTransform(localPosition, localRotation, name, parent);
		return go.AddComponent<T>();
	}
}
