/*
 * Holds the pause screen's task fields; stateCompleted logs the three flags, then activates or
 * deactivates each star's whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {

	public Text[] taskTextField;
	public Text[] stateTextField;
	public Image[] star;


	public void stateCompleted(bool st1, bool st2, bool st3){
		Debug.Log (st1+" "+st2+" "+st3);
		star [0].gameObject.SetActive(st1);
		star [1].gameObject.SetActive(st2);
		star [2].gameObject.SetActive(st3);
	}
}
