using UnityEngine;

public class UpdateLevel : MonoBehaviour {
	public int LevelToUnlock;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		int myOldLevel=PlayerPrefs.GetInt ("Level");
		// The stored level only ever rises, so replaying earlier levels never relocks later ones.
		if (myOldLevel < LevelToUnlock) {
			PlayerPrefs.SetInt("Level",LevelToUnlock);	
			PlayerPrefs.Save();
		}
	}
}
