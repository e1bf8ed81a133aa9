using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's nine panels, the timer and the fire trigger slider.
/// </summary>
public class UIHandler : MonoBehaviour {
	public GameObject[] UI;
	public GameObject timer;
	public Slider fireTrigger;
	[HideInInspector]public bool fireTriggerStart;

	// Update is called once per frame
	void Update () {
		// The slider drains while the bow is drawn; bulletCamera refills it for the next shot.
		if (fireTriggerStart) {
			fireTrigger.value -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Shows exactly the listed panels and hides the rest.
	/// </summary>
	public void panel(int[] panelNumbers){
		for (int i = 0; i < UI.Length; i++) {
			UI [i].SetActive (System.Array.IndexOf (panelNumbers, i) >= 0);
		}
	}
}
