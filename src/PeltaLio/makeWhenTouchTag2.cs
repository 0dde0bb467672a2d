/*
 * Spawns copies of xaphongPrefab while this object stays inside a trigger tagged targetName,
 * leaving a trail with spawns more than Dis apart. Each copy goes under the nearest of
 * thing2Parents, or under the touched object when the list is empty. Spawning stops once that
 * parent has more than maxSpawn children. Audio plays while spawning and stops on leaving the
 * target or on returning to the drag start.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class makeWhenTouchTag2 : MonoBehaviour 
{
	public List<Transform> thing2Parents;
	public GameObject xaphongPrefab;
	public string targetName="Dust";
	public int maxSpawn=10;
	public float Dis=1;
	public GameObject checker;
	Vector3 PrePos;
	Vector3 startPos;
	Drag drag;
	Transform thing2Parent;
	// Use this for initialization
	void Start () {
		drag = GetComponent<Drag> ();
		startPos = this.transform.localPosition;

	}
	
	// Update is called once per frame
	void Update () {
		if (drag != null) {
			// Re-read each frame, so the rest position follows Drag instead of the value saved in
			// Start.
			startPos = drag.getStartPos ();
		}
		if (this.transform.localPosition == startPos && this.audio!=null) {
			this.audio.Stop();

		}
	}
	void OnTriggerStay2D(Collider2D other)
	{
		// An assigned but inactive checker turns spawning off.
		if (checker != null && !checker.activeSelf) {
			return;
		}
	

		if (other.tag == targetName) {
			Debug.Log("Make");
			// The whole list is re-sorted by distance on every call, which also reorders the
			// public field.
			thing2Parents=thing2Parents.OrderBy(p => Vector3.Distance(this.transform.position,p.transform.position)).ToList();
			thing2Parent= thing2Parents.Count > 0 ? thing2Parents[0] : null;
			if(thing2Parent==null)
			{
				// The check only refuses above the limit, so with maxSpawn 10 a parent can reach
				// 11 children.
				if(other.transform.childCount>maxSpawn)
				{
					return;
				}
			}
			else
			{
				if(thing2Parent.childCount>maxSpawn)
				{
					return;
				}
			}
			// PrePos starts at the zero vector, so the first spawn waits until this object is more
			// than Dis from the origin.
			if(Vector3.Distance(this.transform.position,PrePos)>Dis)
			{
					GameObject xaphong;
					xaphong=(GameObject)Instantiate (xaphongPrefab, this.transform.position, Quaternion.identity);
					if(this.audio!=null)
					{
						if(!this.audio.isPlaying)
						{
							this.audio.Play();
						}
					}
				if(thing2Parent==null)
				{
					xaphong.transform.parent=other.transform;
				}
				else
				{
					xaphong.transform.parent=thing2Parent;
				}
				PrePos=this.transform.position;
			}
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == targetName) {
			if(this.audio!=null)
			   this.audio.Stop();

		}
	}
}
