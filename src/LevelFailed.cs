using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the coin text fields for the failed screen.
/// </summary>
public class LevelFailed : MonoBehaviour {

	public Text LevelCoin;
	public Text TotalCoin;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
