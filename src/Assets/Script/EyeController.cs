using UnityEngine;

public class EyeController : MonoBehaviour {
	private Vector3 center;
	// Use this for initialization
	void Start () {
		center = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Pupil sits 0.04 units from its rest point toward the cursor; a cursor 3 units right
		// gives an offset of (0.04,0,0).
		Vector3 dif = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		dif.z=0;
		// The rest point is local, so it is converted to world space before subtracting.
		dif = dif - (transform.parent == null ? center : transform.parent.TransformPoint(center));
		dif /= dif.magnitude;
		dif *= 0.04f;
		this.transform.localPosition = center +dif;
	}
}
