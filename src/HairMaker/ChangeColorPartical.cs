/*
 * Each frame copies HairMakerManager.myColor into the particle system's start color.
 */
using UnityEngine;

public class ChangeColorPartical : MonoBehaviour {

	private ParticleSystem myPar;

	void Start () {
		myPar = GetComponent<ParticleSystem>();
	}

	void Update () {
		myPar.startColor = HairMakerManager.myColor;
	}
}
