/*
 * Builds the level selection grid from saved progress and loads the chosen level. Start labels
 * each button child of btnContainer, unlocks buttons up to the LevelCompleted count, and colours
 * medals and stars from Medal_i and Star_i. The arrow buttons page between the first ten children
 * and the rest. Picking a button stores its level number in CurrentLevel and loads the Level1
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelSelection : MonoBehaviour {
	int pageNumber;
	int player_name;
	public static int LevelCompleted;
	public Image btnContainer;
	int completedLevels;
	int bttnCount;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
			if (AudioListener.pause) {
				AudioListener.pause = false;
			}
		}
		
		completedLevels = PlayerPrefs.GetInt("LevelCompleted");
		Debug.Log (completedLevels);
		
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
		GetComponent<AudioSource>().enabled = true;
		
		for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) {
			btnContainer.gameObject.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = string.Empty+(i+1);
		if(i!= 0){
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = false;
		}
			
		// Children from index 10 on form the second page and start hidden.
		if(i >= 10){
			btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Button i unlocks when completedLevels is at least i, so with 3 completed the first four
		// buttons are playable.
		if(completedLevels >= i){
		btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
		}
		Debug.Log (PlayerPrefs.GetInt("Medal_"+i));
		if(PlayerPrefs.GetInt("Medal_"+i) == 1){
		btnContainer.gameObject.transform.GetChild(i).transform.GetChild(2).GetComponent<Image>().color = Color.white;
		}
		// Star_i holds how many of the star images under child 1 turn white.
		for(int j = 0; j < PlayerPrefs.GetInt("Star_"+i); j++){
		btnContainer.gameObject.transform.GetChild(i).transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().color = Color.white;
		}
		}
		
	}
	void levelBttn(int page){
		for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) {
		btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
		if(page == 1){
		if(i < 10){
			btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
		}
		}else if(page == 2){
		if(i >= 10){
		btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
		}
		}
		
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
		Application.LoadLevel("Vehicleselect");
		}
	}
	
	public void left_bttn(){
		if (pageNumber > 0) {
			pageNumber--;
			levelBttn (1);
		}
	}
	
	public void right_bttn(){
		// pageNumber runs from 0 to 1, which maps to pages 1 and 2 in levelBttn.
		if (pageNumber < 1) {
			pageNumber++;
			levelBttn (2);
		}
	}
	
	public void bttnDown(BaseEventData eventData){
		if (eventData.selectedObject == null) {
			return;
		}
		string name = eventData.selectedObject.name;
		string[] nameParts = name.Split ('_');
		
		// The selected object's name must begin with a number followed by an underscore; for
		// example, "4_Level" stores 4.
		int levelNumber = int.Parse(nameParts[0]);
		
		PlayerPrefs.SetInt ("CurrentLevel", levelNumber);
		Application.LoadLevel("Level1");
	}
	
	public void LevelSelection_Back(){
		Debug.Log ("Load Velect Selection Screen");
		Application.LoadLevel("Vehicleselect");
	}
}
