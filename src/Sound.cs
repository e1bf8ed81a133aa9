/*
 * Creates two AudioSources on this object at Start, one holding the bow clip and one the hit clip.
 * Both use custom rolloff, start stopped and are exposed through the hidden public fields.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	public AudioClip bow;
	public AudioClip hit;
	[HideInInspector]public AudioSource bowSource;
	[HideInInspector]public AudioSource hitSource;
	// Use this for initialization
	void Start () {
		bowSource = gameObject.AddComponent<AudioSource>();
		hitSource = gameObject.AddComponent<AudioSource>();
		bowSource.clip = bow;
		hitSource.clip = hit;
		bowSource.rolloffMode = AudioRolloffMode.Custom;
		hitSource.rolloffMode = AudioRolloffMode.Custom;
		bowSource.Stop ();
		hitSource.Stop ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
