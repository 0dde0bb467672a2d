/*
 * Counts canDel calls and returns true once the count reaches numOfDust.
 */
using UnityEngine;

public class ClearnDustAddIn : MonoBehaviour {
	public int numOfDust=1;
	int temp;
	void Start () {
		temp = 0;
	}

	void Update () {
	
	}
	public bool canDel()
	{
		temp++;
		if (temp < numOfDust) {
			return false;
		}
		return true;
	}
}
