/*
 * A script that holds a single 2D collider reference, target, and nothing else.
 */
using UnityEngine;

public class DragItemToTarget : MonoBehaviour {
	public Collider2D target;
}
