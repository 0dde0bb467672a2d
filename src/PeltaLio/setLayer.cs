using UnityEngine;

public class setLayer : MonoBehaviour {
	public int LayerSort;
	public string LayerName;
	// Use this for initialization
	void Start () {
		// Applied at start, replacing whatever order and layer the renderer had in the editor.
		this.renderer.sortingOrder=LayerSort;
		this.renderer.sortingLayerName=LayerName;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
