using UnityEngine;

public class ButtonInterface : MonoBehaviour {
    public iTween.EaseType easetype;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown() {
        // Scales to 1.5 times in x and y over 1 s, then ping-pongs back and forth. z stays at 1.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.0f), "time", 1f, "easetype", easetype, "looptype", iTween.LoopType.pingPong, "oncomplete","go"));
    }

    void go() { 
        Debug.Log("GO");
    }
}
