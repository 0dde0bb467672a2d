/*
 * Shakes the object's position by amount for time seconds, on Start and/or on click, with an
 * optional delay and loop.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {

	public bool useOnStart = true;
	public bool useOnClick = false;
	/// <summary>
	/// With this zero default, the shake moves nothing until an amount is set.
	/// </summary>
	public Vector3 amount = Vector3.zero;
	public float time = 1f;
	public float delay = 0f;
	public iTween.LoopType looptype = iTween.LoopType.none;


	// Use this for initialization
	void Start () 
	{

		if(useOnStart)
		{
			doAction();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnMouseDown () 
	{
		if(useOnClick)
		{
			doAction();
		}
	}

	void doAction () {
		iTween.ShakePosition(this.gameObject, iTween.Hash("amount", amount, "time", time, "delay", delay, "looptype", looptype));
	}
}
