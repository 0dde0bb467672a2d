using UnityEngine;

/// <summary>
/// Keeps the sprite black until its collider becomes enabled, then shows it once.
/// </summary>
public class ColorHint : MonoBehaviour {
	private SpriteRenderer sr;
	// Use this for initialization
	void Awake(){
		sr = this.GetComponent<SpriteRenderer>();
		sr.color=Color.black;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(this.collider2D!=null && this.collider2D.enabled){
			sr.color= Color.white;
			// Removing the component stops the check, so the colour stays white afterwards.
			Destroy(this);
		}
					
	}
}
