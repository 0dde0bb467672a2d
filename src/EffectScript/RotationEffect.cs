/*
 * Rotates the object to targetRotation with iTween on Start, on click, or both, using the set
 * time, delay, loop and ease. A click needs a collider on the object.
 */
using UnityEngine;

public class RotationEffect : MonoBehaviour {
	public bool playOnStart=true;
	public bool playOnClick=false;
	Vector3 startRotaion;
	public Vector3 targetRotation;
	public float time;
	public float delay=0f;
	public iTween.LoopType loopType=iTween.LoopType.none;
	public iTween.EaseType easetype;
	void Start () {
		if (playOnStart) {
			doAction();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		if (playOnClick) {
			doAction();
		}
	}
	void doAction()
	{
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", targetRotation, "time", time, "delay", delay, "looptype", loopType, "easetype", easetype));
	}
}
