/*
 * Counts OnShow calls, and on the numOfDust-th call activates myO once and tweens it to newPos.
 * onE then stores myO's resting local position as its Drag start point.
 */
using UnityEngine;

public class checkClearnDoneNNext : MonoBehaviour {
	int tempNum;
	bool isshow;
	public Transform newPos;
	ClearDust[] myClearns;
	public GameObject myO;
	public int numOfDust=1;
	void Start () {
		isshow = false;

	}
		
	void Update () {

		if (isshow) {
			return;
		}
	}
	public void OnShow()
	{
		if (isshow) {
			return;
		}

		tempNum++;
		// With numOfDust 2, the first call returns here, the second shows myO, and later calls
		// stop at isshow.
		if(tempNum<numOfDust)
		{
			return;
		}
		isshow = true;

		myO.SetActive (true);
		iTween.MoveTo (myO, iTween.Hash ("position", newPos, "time", 1, "oncomplete", "onE", "oncompletetarget", this.gameObject));
	}
	void onE()
	{
		Drag aa=myO.GetComponent<Drag> ();
		if (aa != null) {
			aa.setStartPoint(myO.transform.localPosition);
		}
	}
	bool isClearnDone()
	{
		foreach (ClearDust cd in myClearns) {
			if(cd!=null)
			{
					return false;
			}
		}
		return true;
	}
	void OnDisable()
	{
	}
}
