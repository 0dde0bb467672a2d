/*
 * Cycles through the dress sprites on each click, flying a hidden helper sprite from the button to
 * dressTarget and swapping the target's sprite when it lands. Awake builds the helper as a child
 * of the button. OnMouseDown advances the shared index, shows the helper with a spawned effect and
 * starts the move. ChangeSprite applies dresses[index], toggles the listed renderers and hides the
 * helper again.
 */
using UnityEngine;

public class ButtonDressUp : MonoBehaviour {
	public SpriteRenderer dressTarget;
	public Sprite[] dresses;
	private GameObject effect;
	public GameObject effecttemp;
	public AudioClip sound;
	public SpriteRenderer[] thing2Show;
	public SpriteRenderer[] thing2Hide;
	private Vector3 startPos;
	GameObject temp;
	SpriteRenderer tempsr;
	/// <summary>
	/// Starts at -1 so that the first click advances it to 0, the first dress.
	/// </summary>
	private int index=-1;
	public float timeFly=1f;
	public bool useFly=true;
	public GameObject forceEffect;
	public SoundSay say;
	private bool showEndOnce=true;
	public bool isEnd;
	public GameObject menu1;
	public GameObject menu2;
	TestConnect Connect;
	// Use this for initialization
	void Awake () {
		temp = new GameObject("temp");
		tempsr = temp.AddComponent<SpriteRenderer>();
		tempsr.enabled=false;
		tempsr.sortingLayerName="gameGUI";
		temp.transform.position=this.transform.position;
		temp.transform.parent=this.transform;
		// Local start point of the helper; each click and each landing puts it back here.
		startPos = temp.transform.localPosition;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		if(isEnd){

				Debug.Log("aaa");
				// showEndOnce lets the end branch run only on the first click while isEnd is set.
				if(showEndOnce){
				showEndOnce=false;
	
					Connect=GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
					
					if(Connect.Connected){
						MyAdsManager.HideBanner();
						GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner=false;
					    menu1.SetActive(true);
					    menu2.SetActive(true);
					}
				}
			
		}
		Debug.Log("BKM");
		if(say!=null && Random.Range(0,3)==0)
					say.Say();
		if(forceEffect)
			forceEffect.transform.position=this.transform.position;
		temp.transform.localPosition=startPos;
		index++;
		// Wraps around: with 3 dresses, clicks give index 0, 1, 2, 0.
		if(index>=dresses.Length)
			index=0;
		tempsr.sprite = dresses[index];
		 
		effect = (GameObject)Instantiate(effecttemp,temp.transform.position,effecttemp.transform.rotation);
		effect.transform.parent = temp.transform;
		tempsr.enabled = true;
		if(useFly){
			iTween.MoveTo(temp,iTween.Hash("position",dressTarget.transform.position,"time",timeFly,"oncomplete","ChangeSprite",
			                               "oncompletetarget",this.gameObject));
			// ChangeSprite can be reached from both iTween's oncomplete and this timer; its
			// tempsr.enabled check lets only the first call apply.
			this.Invoke("ChangeSprite",timeFly);
		}
		else
			ChangeSprite();
	}
	public void ChangeSprite(){
		if(!tempsr.enabled)
			return;
		showThings();
		hideThings();
		if(sound!=null)
			AudioSource.PlayClipAtPoint(sound,this.transform.position);
		effect.transform.parent=null;
		tempsr.enabled =false;
		dressTarget.sprite = dresses[index];
		temp.transform.localPosition = startPos;			
	}
	void showThings(){
		foreach(SpriteRenderer sr in thing2Show){
			sr.enabled=true;
		}
	}
	void hideThings(){
		foreach(SpriteRenderer sr in thing2Hide){
			sr.enabled=false;
		}
	}
}
