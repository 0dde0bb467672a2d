/*
 * Loads the scene named nameLever after a sequence: wait DelayTime, pulse the scale, wait one more
 * second, and destroy every object tagged par plus thing2Destroy. It then loads through
 * Application.LoadLevel or GameManager.LoadLevel, depending on useLoad. The sequence starts on
 * Start when autoPlay is set, or on click, and OnClick routes into the click path.
 */
using UnityEngine;
using System.Collections;

public class nextScene : MonoBehaviour {
	public string nameLever;
	public AudioClip soundOnClick;
	public bool autoPlay=true;
	public bool useLoad;
	public float DelayTime;
	public GameObject[] thing2Destroy;
	// Use this for initialization
	void Start () {
		if (nameLever != null && autoPlay) {
			if(soundOnClick!=null)
			{
				AudioSource.PlayClipAtPoint(soundOnClick,this.transform.position);
			}
				
			StartCoroutine(LoadLever());
			
		}
		else {
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		if (nameLever != null) {
			if(soundOnClick!=null)
			{
				AudioSource.PlayClipAtPoint(soundOnClick,this.transform.position);
			}
			SpriteRenderer sp=GetComponent<SpriteRenderer>();
			// Raising the sorting order by 10 on the object and its direct children draws the
			// pressed button above its neighbours during the pulse.
			sp.sortingOrder=sp.sortingOrder+10;
			foreach (Transform item in this.transform) {
				SpriteRenderer sp2=item.GetComponent<SpriteRenderer>();
				if(sp2!=null)
				{
					sp2.sortingOrder=sp2.sortingOrder+10;
				}
			}
			StartCoroutine(LoadLever());
		}
		else {
			Debug.Log("NO NAME LEVER");
		}
	}
	public void OnClick()
	{
		Debug.Log ("On Click");
		OnMouseDown ();
	}
	public void TestClick()
	{
		Debug.Log ("You're test");
	}
	IEnumerator LoadLever()
	{
		yield return new WaitForSeconds(DelayTime);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", Vector3.one*1.2f, "time", 1,"looptype",iTween.LoopType.pingPong));
		yield return new WaitForSeconds(1f);
		GameObject[] temp = GameObject.FindGameObjectsWithTag("par");
		foreach (GameObject item in temp) {
			Destroy(item);
		}
		
		foreach (GameObject item in thing2Destroy) {
			Destroy(item);
		}
		
		if (!useLoad) {
			Application.LoadLevel (nameLever);
		} else {
			GameManager.LoadLevel(nameLever);
		}
	}
}
