/*
 * Locks a level button whose myLevel is above the saved Level. It greys the sprite and its direct
 * children and disables the 2D collider so clicks are ignored.
 */
using UnityEngine;

public class LoadLevelChoose : MonoBehaviour {
	public int myLevel;
	int currentLevel;
	// Use this for initialization
	void Start () {
		currentLevel=PlayerPrefs.GetInt("Level");
		if (myLevel > currentLevel) {
			UpdateColor();
			if (collider2D != null) {
				this.collider2D.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void UpdateColor()
	{
		GetComponent<SpriteRenderer>().color=Color.gray;
		foreach (Transform item in this.transform) {
			item.GetComponent<SpriteRenderer>().color=Color.gray;
		}
	}
}
