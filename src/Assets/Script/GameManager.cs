/*
 * Keeps background music and random good or bad sound clips, wraps the banner and interstitial ad
 * calls, and routes scene changes through a loading scene. Start copies this instance's
 * AudioSource and clip arrays into static fields, so the static sound methods work only after a
 * GameManager has started. The ad wrappers return without calling MyAdsManager when running in the
 * editor.
 */
using UnityEngine;
/*
 * GameManager v2
 * use this script in Game only;
 */
public class GameManager : MonoBehaviour {
	private static AudioSource myAu;
	public AudioClip[] backMusic;
	public AudioClip[] Au_good;
	public AudioClip[] Au_bad;
	private static GameObject _HomeDialog;
	private static GameObject _QuitDialog;
	public static string nextLevelname;
	public GameObject WinnerEffect;
	public GameObject QuitDialog;
	private static AudioClip[] Au_good_temp;
	private static AudioClip[] Au_bad_temp;
	private static float soundLength;
	public static string myURL = "market://search?q=pub:veltenor+Studio";

	/// <summary>
	/// Saves the requested name in nextLevelname and always loads the scene named Loading first.
	/// </summary>
	public static void LoadLevel(string nameLevel){
		nextLevelname = nameLevel;
		Application.LoadLevel("Loading");	
	}
	public void changeBackGround(int ID){
		this.audio.clip = backMusic[ID];
		this.audio.Play();
	}
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		GameManager.myAu = this.audio;
		GameManager.Au_bad_temp = this.Au_bad;
		GameManager.Au_good_temp = this.Au_good;
		HideBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public static void PauseSound(){
		myAu.Pause();
	}
	public static void PlaySound(){
		myAu.Play();
	}
	public static void PlayGood(){
		// Random.Range with int arguments excludes the upper bound, so for 3 clips it picks 0, 1
		// or 2.
		AudioClip au = Au_good_temp[Random.Range(0,Au_good_temp.Length)];
		AudioSource.PlayClipAtPoint(au,Vector3.zero);
		// Kept so that getSoundLength reports how long the last good or bad clip lasts.
		soundLength = au.length;
	}
	public static void PlayBad(){
		AudioClip au = Au_bad_temp[Random.Range(0,Au_bad_temp.Length)];
		AudioSource.PlayClipAtPoint(au,Vector3.zero);
		soundLength = au.length;
	}
	public static float getSoundLength(){
		return soundLength;
	}
	public static void showHomeDialog(){
		if(_HomeDialog==null){
		}
	}
	public void showQuitDialog(){
		if(_QuitDialog==null){
			_QuitDialog = (GameObject)Instantiate(QuitDialog,QuitDialog.transform.position,QuitDialog.transform.rotation);	
		}
	}
	public static void ShowBanner(){
		if(Application.isEditor)
			return;
		MyAdsManager.ShowBanner();
	}
	public static void HideBanner(){
		if(Application.isEditor)
			return;
		MyAdsManager.HideBanner();
	}
	public static void ShowInterStitial(){
		if(Application.isEditor){
			Debug.Log("ShowInterStital");
			return;
		}
		MyAdsManager.ShowInterStitial();
	}
	void OnDestroy () {
		if(Application.isEditor){
			Debug.Log ("GameManager Destroy");
			return;
		}
		print("Script was destroyed");
	}
}
