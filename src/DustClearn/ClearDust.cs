/*
 * Ends an erase step once, when the erasable base reports a finished fill or clear that this
 * object allows. EndStep first advances the checker's checkClearnDoneNNext counter, then lets the
 * checker's ClearnDustAddIn hold back completion until enough calls arrive. Once it passes, it
 * spawns winEffect and turns off the parent's 2D collider. If DelCheckerWhenEnd is set, it also
 * plays WinSound and tweens the checker away, and onEnd finishes the cleanup.
 */
using UnityEngine;

public class ClearDust : CanEraseable 
{
	public GameObject checker;
	public GameObject winEffect;
	public AudioClip WinSound;
	public bool DelCheckerWhenEnd=false;
	/// <summary>
	/// Set once EndStep passes the counter gate; it blocks repeat end steps and is what checkDone
	/// reports.
	/// </summary>
	bool isDone;
	public override bool Check_bool()
	{
		if (checker.activeSelf) {
			return true;
		}
		return false;
	}
	public override void Before_Drawn()
	{
		if(canClear)
		{
			setCanClear(true);
		}
		if(canFill)
		{
			setCanFill(true);
		}

	}
	public override void Finish_Fill()
	{
		Debug.Log("Finish Fill");
		if(canFill)
		{
			EndStep();
		}

	}
	public override void Finish_Clear()
	{
		Debug.Log ("Finish Clear"+gameObject.name);
		if (canClear) {
			
			EndStep ();
		}

	}
	void EndStep()
	{
		if(isDone)return;
		// This runs before the canDel gate, so every finish callback before completion also counts
		// toward checkClearnDoneNNext.
		checkClearnDoneNNext ab = checker.GetComponent<checkClearnDoneNNext> ();
		if (ab != null) {
			ab.OnShow();
		}
		ClearnDustAddIn myAdd = checker.GetComponent<ClearnDustAddIn>();
		if(myAdd != null)
		{
			// Each canDel call counts, so with numOfDust 3 the first two calls return here and the
			// third goes on.
			if(!myAdd.canDel())
				return;
			
		}
		isDone = true;

		if (winEffect != null) {
			Instantiate(winEffect, this.transform.position, Quaternion.identity);
		}
		if (this.transform.parent != null && this.transform.parent.collider2D!=null) {
			this.transform.parent.collider2D.enabled=false;
		}
		if (this.DelCheckerWhenEnd) {
			if (WinSound != null) {
				AudioSource.PlayClipAtPoint(WinSound,this.transform.position);
			}
			// After a one-second delay the checker moves to (-5, 0, 0) over one second, and then
			// iTween calls onEnd on this object.
			iTween.MoveTo (checker, iTween.Hash ("position", Vector3.left * 5f, "time", 1, "oncomplete", "onEnd", "oncompletetarget", this.gameObject,"delay",1));
		}
	
	}
	void onEnd()
	{
		// The checker is hidden; this object is deactivated and the component destroyed only when
		// canClear is set.
		checker.SetActive (false);
		if (canClear) {
			this.gameObject.SetActive (false);
			Destroy (this);
		}

	}
	public bool checkDone()
	{
		return isDone;
	}
	void OnDestroy()
	{
		Debug.Log ("Im DIE");
	}

}
