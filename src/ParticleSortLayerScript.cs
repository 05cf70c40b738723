using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {

	public string Name = "Backgrounds";
	public int order = 95;
	// Use this for initialization
	void Start () {
		// Copies the Inspector layer name and order onto the renderer once at start; later edits
		// are not applied.
		GetComponent<ParticleEmitter>().GetComponent<Renderer>().sortingLayerName = Name;
		GetComponent<ParticleEmitter>().GetComponent<Renderer>().sortingOrder = order;
	}	
	// Update is called once per frame
	void Update () {
	
	}
}
