/*
 * Draws a red sphere of radius 1 at the object while selected.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	void  OnDrawGizmosSelected (){
		Gizmos.color = Color.red;	
		Gizmos.DrawSphere (transform.position, 1f);

	}
}
