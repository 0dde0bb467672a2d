/*
 * While the item is away from its starting local position, it sets HairMakerManager.gameType every
 * frame. Back at the start, it stops its audio.
 */
using UnityEngine;

public class ItemPlay : MonoBehaviour {

	public HairMakerManager.GAMETYPE myGameType;
	public AudioClip myButtonSound;
	public Color myColor;
	Vector3 startPos;
	public GameObject touchPar;

	void Start () {
		startPos=this.transform.localPosition;
	}

	void Update () {
		if(this.transform.localPosition!=startPos)
		{
			HairMakerManager.gameType=myGameType;
			
		}
		else{
			if(this.audio!=null)
			{
				this.audio.Stop();
			}
		}
	}
	void OnMouseDown()
	{
	if (myButtonSound != null) {
			AudioSource.PlayClipAtPoint(myButtonSound, Vector3.zero);
	}
	}
}
