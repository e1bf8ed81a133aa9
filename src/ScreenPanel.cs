using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the in-game status texts and the current arrow.
/// </summary>
public class ScreenPanel : MonoBehaviour {

	public Text[] RuningGameState;
	public GameObject currentarrow;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
