/*
 * Exposes the level-complete screen's text fields; stateCompleted shows or hides each of the three
 * star images through its enabled flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {
	public Text[] taskTextField;
	public Text[] stateTextField;
	public Image[] star;
	
	public Text LevelCoin;
	public Text TotalCoin;
	public Text LevelScore;
	
	public void stateCompleted(bool st1, bool st2, bool st3){
		star [0].enabled = st1;
		star [1].enabled = st2;
		star [2].enabled = st3;
	}
}
