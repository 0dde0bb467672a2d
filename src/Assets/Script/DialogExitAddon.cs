using UnityEngine;

public class DialogExitAddon : MonoBehaviour {
    BannerControl bc;
	// Use this for initialization
	void Start () {
        bc = FindObjectOfType(typeof(BannerControl)) as BannerControl;
        // The banner is hidden while this dialog is open only if a BannerControl in the scene
        // shows one. OnDestroy restores it.
        if ((bc != null)&&(bc.showBanner)) 
        GameManager.HideBanner();
	}
	
	// Update is called once per frame
	void Update () {
        // The back key on Android maps to Escape and closes the dialog.
        if (Input.GetKeyDown(KeyCode.Escape)) { Destroy(gameObject); }
	}

    void OnDestroy() {

        if ((bc != null) && (bc.showBanner)) 
            GameManager.ShowBanner();
    }
}
