/*
 * Marks this object and its active descendants' positions with red 0.5-radius spheres whenever
 * gizmos are drawn.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour {
	public DrawWaypointGizmos_Script() {}
	public virtual void OnDrawGizmos(){
      foreach(Transform t in this.gameObject.GetComponentsInChildren<Transform>()){
        Gizmos.color=Color.red;
        Gizmos.DrawSphere(t.position,0.5f);
      }
      
	}
	public virtual void Main() {}
}
