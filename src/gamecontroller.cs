/*
 * Runs one archery level. On load it reads the chosen level and character from PlayerPrefs, builds
 * the scene from the Level tables, and routes UI button events through a switch on the button's
 * name. A shot goes through three steps: getReady, then FireArrow to draw, then FireArrow again
 * (or onMouseDown and onMouseUp) to release, which spawns an arrow followed by a separate camera.
 * When updateScore is called after the hit, it scores the shot and delayFxCamera hands control to
 * bulletCamera, which either re-arms the bow or ends the level through levelState. startGameStage,
 * mouseDown, the arrow counters and the taskDone flags carry state along this path, and levelState
 * writes coins, score, record, stars, medal and progress back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamecontroller : MonoBehaviour
{
	/// <summary>
	/// Player[0] and Player[1] are swapped by getReady; Player[1] holds the aiming Camera and
	/// rotation, Player[2]'s first child is the arrow spawn point, and Player[3] is what
	/// fireInTheHole instantiates.
	/// </summary>
	public GameObject[] Player;
	/// <summary>
	/// Indices 0 and 1 are the standing characters and 2 and 3 the aiming ones; playerNumber 1 uses
	/// 0 and 2, any other value uses 1 and 3.
	/// </summary>
	public GameObject[] Players;
	public GameObject[] BG_;
	public GameObject BgPosition;
	public GameObject Camera;
	public GameObject[] BullEye;
	public GameObject BullEyePosition;
	/// <summary>
	/// Completion flags: index 0 is the score target, 1 the ring target, 2 misses still under the
	/// limit.
	/// </summary>
	int[] taskDone = new int[3];
	public bool gameStart;

	public GameObject Arrow;
	public GameObject sfxCamera;
	Vector3 sfxCameraPosition;

	/// <summary>
	/// Counts shots that added no points; compared with missedArrowTarget, and with a fixed 4 in
	/// bulletCamera and Pause.
	/// </summary>
	int missedArrows = 0;
	public GameObject playerArrow;
	int[] panelNumbers;
	/// <summary>
	/// 0 before getReady, 1 ready to draw, 2 drawing, 3 or more released; fireInTheHole sets it
	/// back to 1 for the next shot.
	/// </summary>
	int startGameStage;
	UIHandler uiHandler;
	int currentLevel;
	Vector3 targetRotation;
	int totalCoin;
	int playerNumber;
	int levelTarget;
	int ringTarget;
	int missedArrowTarget;
	int MedalScoreTarget;
	int record;
	/// <summary>
	/// Score already accounted for; currentScore - MainScore is the latest shot's points.
	/// </summary>
	int MainScore;
	/// <summary>
	/// Quiver count shown on screen and raised by bonus hits, while currentArrow counts arrow icons
	/// and only goes down.
	/// </summary>
	int totalArrow;
	int ringTargets;
	int currentArrow;
	int totalTaskDone;
	int Totaltarget;
	/// <summary>
	/// Must already include the latest hit when updateScore runs.
	/// </summary>
	public int currentScore;
	/// <summary>
	/// True while the bow is drawn; shared by onMouseDown, onMouseUp and FireArrow so a draw is not
	/// started twice or released without one.
	/// </summary>
	bool mouseDown;
	int touchId;
	Level level;
	LevelStart levelstart;
	LevelComplete levelComplete;
	Sound sound;
	Arrow arrow;
	AD Ad;

	void Start ()
	{
		
		gameStart = false;

		// Reset on every scene load, so bulletCamera compares Totaltarget against a count that
		// starts at 0 for each attempt.
		PlayerPrefs.SetInt ("Bulleye", 0);


		playerNumber = PlayerPrefs.GetInt ("car");

		Ad = GetComponent<AD> ();

		// Keeps the device screen on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		startGame ();
	}
	
	// Update is called once per frame
	void Update (){
		// Escape pauses while panel 0 is active and resumes while the pause panel 4 is active.
		if (Input.GetKeyDown (KeyCode.Escape) && uiHandler.UI [0].activeSelf == true) {
			Pause ();
		} else if (Input.GetKeyDown (KeyCode.Escape) && uiHandler.UI [4].activeSelf == true) {
			Resume ();
		}
	}

	public void startGame(){
		// Must run first, since every later step uses uiHandler, level or levelstart.
		getComponentScript ();
		StartCoroutine (animationHold ());
		// Runs before loadLevelTarget reads the Level tables.
		level.loadGameAssets ();

		totalCoin = PlayerPrefs.GetInt ("Coin");
		currentLevel = PlayerPrefs.GetInt ("CurrentLevel");
	
		loadLevelTarget ();

		// Panel 1 is the start panel whose LevelStart fields loadLevelTarget has just filled.
		panelNumbers = new int[]{ 1 };
		uiHandler.panel (panelNumbers);
		// Starts at 1, leaving only Players[0] active for the delayed idle animation.
		for (int i = 1; i < Players.Length; i++) {
			Players [i].SetActive (false);
		}
		// Requested here so Pause and levelState have an interstitial to show.
		Ad.RequestInterstitial();
	}

	void getComponentScript(){
		uiHandler = GetComponent<UIHandler> ();
		sound = GetComponent<Sound> ();
		level = GetComponent<Level> ();
		// UI panels 1 and 2 must carry LevelStart and LevelComplete components.
		levelstart = uiHandler.UI [1].GetComponent<LevelStart> ();
		levelComplete = uiHandler.UI [2].GetComponent<LevelComplete> ();


	}

	IEnumerator animationHold(){
		// WaitForSeconds uses scaled time, so the delay stops while timeScale is 0.
		yield return new WaitForSeconds (1);
		Players [0].GetComponent<Animation> ().Play ();

	}

	public void buttonHandler(BaseEventData eventData){
		if (eventData.selectedObject == null) {
			return;
		}
		string buttonName = eventData.selectedObject.name;
		// The part after the first underscore picks the action, e.g. "btn_Retry" gives "Retry"; a
		// name without an underscore makes nameParts[1] throw IndexOutOfRangeException.
		string[] nameParts = buttonName.Split ('_');

		switch (nameParts [1]) {
		case "Next":

			PlayerPrefs.SetInt ("CurrentLevel", currentLevel + 1);
			// Reloading the same scene runs Start again, which reads the incremented CurrentLevel.
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
			break;
		case "Retry":
			// timeScale persists across scene loads, and Pause leaves it at 0, so these loads
			// restore it first.
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevelName);
		
			break;
		case "Level":
			Time.timeScale = 1;
			Application.LoadLevel ("LevelSelection");
			break;
		case "Menu":
			Time.timeScale = 1;
			Application.LoadLevel ("MainMenu");

			break;
		case "Pause":
			Pause ();
			break;
		case "Resume":
			Resume ();
			break;
		case "OK":
			
			// Shows the standing character for playerNumber and switches to panels 0 and 5.
			gameStart = true;
			Player [1].SetActive (false);
			Players [2].SetActive (false);
			Players [3].SetActive (false);
			if (playerNumber == 1) {
				Players [0].SetActive (true);
				Players [0].GetComponent<Animation> ().Blend ("Stand");
			} else {
				Players [0].SetActive (false);
				Players [1].SetActive (true);
				Players [1].GetComponent<Animation> ().Blend ("Stand");
			}
			panelNumbers = new int[]{ 0, 5 };
			uiHandler.panel (panelNumbers);
			break;
		case "getReady":
			// Every press increments the stage, but only the press that reaches 1 switches to the
			// aiming view; extra presses push the stage past 1, which shifts FireArrow's count.
			startGameStage++;
			if(startGameStage == 1){
				Player [0].SetActive (false);
				Player [1].SetActive (true);
				Players[0].SetActive (false);
				Players[1].SetActive (false);
				if (playerNumber == 1) {
					Players [2].SetActive (true);
					Players [2].GetComponent<Animation> ().Play ();
				} else {
					Players [3].SetActive (true);
					Players [3].GetComponent<Animation> ().Play ();
				}

				// The scene Camera is switched off once aiming starts.
				Camera.SetActive (false);
				panelNumbers = new int[]{ 0, 6 };
				uiHandler.panel (panelNumbers);
			}
			break;
		case "FireInTheHole":
			FireArrow ();
			break;
		case "store":
			Debug.Log ("Store");
			break;
		case "sound":
			Debug.Log ("sound");
			break;
		case "Music":
			Debug.Log ("Music");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Starts a draw without checking startGameStage; the mouseDown guard ignores repeated presses.
	/// </summary>
	public void onMouseDown(){
		if (mouseDown) {
			return;
		}


		mouseDown = true;

		if (playerNumber == 1) {
			Players [2].SetActive (true);
			Players [2].GetComponent<Animation> ().CrossFade ("anim");
		} else {
			Players [3].SetActive (true);
			Players [3].GetComponent<Animation> ().CrossFade ("anim");
		}
		uiHandler.fireTriggerStart = true;
	}

	public void onMouseUp(){
		if (!mouseDown) {
			return;
		}
		// fireInTheHole resets startGameStage to 1, so FireArrow's next press draws again.
		mouseDown = false;
		uiHandler.fireTriggerStart = false;
		fireInTheHole ();
	}

	/// <summary>
	/// Trace: after getReady the stage is 1. The first press makes it 2 and draws, the second makes
	/// it 3 and releases, and fireInTheHole puts it back to 1. If onMouseDown already drew, stage 2
	/// does nothing and stage 3 releases.
	/// </summary>
	public void FireArrow(){  
		startGameStage++;
		if (startGameStage == 2  && !mouseDown) {    
			sound.bowSource.Play ();
			mouseDown = true;
			if (playerNumber == 1) {
				Players [2].SetActive (true);
				Players [2].GetComponent<Animation> ().CrossFade ("anim");
			} else {
				Players [3].SetActive (true);
				Players [3].GetComponent<Animation> ().CrossFade ("anim");
			}
			uiHandler.fireTriggerStart = true;
		} else if (startGameStage >= 3 && mouseDown) {
			mouseDown = false;
			uiHandler.fireTriggerStart = false;
			fireInTheHole ();
		}
	}

	public void bulletCamera(){
		arrow = FindObjectOfType<Arrow> ();
		// The level ends when the icons run out, the quiver is empty, or the "Bulleye" count
		// equals Totaltarget; a screenshot named after the level is saved first.
		if (currentArrow == 0 || totalArrow== 0 || Totaltarget == PlayerPrefs.GetInt ("Bulleye"))
			Application.CaptureScreenshot ("Screenshot_ " + currentLevel + ".png");

        if (currentArrow == 0 || totalArrow== 0 || Totaltarget == PlayerPrefs.GetInt ("Bulleye")) {

			// Winning needs the score target plus either fewer than 4 misses or the ring target.
			// E.g. MainScore 90 of 80 with 5 misses and 2 of 3 rings fails.
			if (MainScore >= levelTarget && (missedArrows < 4 || ringTargets >= ringTarget)) {
				levelState (0);
			} else {
				levelState (1);
			}
		} else {         
			// Otherwise re-arm: idle aiming animation, panels 0 and 6, aim reset to targetRotation
			// and fire slider refilled.
			if (playerNumber == 1) {
				Players [2].SetActive (true);
				Players [2].GetComponent<Animation> ().CrossFade ("ideal");
			} else {
				Players [3].SetActive (true);
				Players [3].GetComponent<Animation> ().CrossFade ("ideal");
			}

			panelNumbers = new int[]{ 0, 6 };
			uiHandler.panel (panelNumbers);

			Player [1].transform.eulerAngles = targetRotation;
			uiHandler.fireTrigger.value = uiHandler.fireTrigger.maxValue;
		}

	}


	void fireInTheHole(){
		startGameStage = 1;
		// new int[1] holds a single 0, so only panel 0 is requested.
		panelNumbers = new int[1];
		uiHandler.panel (panelNumbers);
		// Overwrites the Arrow field with the new arrow, placed at Player[2]'s first child.
		Arrow = Instantiate (Player [3], Player [2].transform.GetChild (0).position, Player [2].transform.GetChild (0).transform.rotation);

		playerArrow.GetComponent<Renderer> ().enabled = false;

		// The view passes to sfxCamera, which follows the new arrow; its position is saved so
		// delayFxCamera can put it back.
		sfxCamera.GetComponent<FollowArrow> ().targetArrow = Arrow;
		sfxCamera.transform.GetChild (0).GetComponent<Camera> ().enabled = true;
		sfxCameraPosition = sfxCamera.transform.position;

		Arrow.GetComponent<Renderer> ().enabled = false;
		Player [1].GetComponent<Camera> ().enabled = false; 

	}

	void loadLevelTarget(){
		// Every Level table is indexed by currentLevel - 1, so CurrentLevel is 1-based; a timer
		// value of 0 hides the timer.
		if (level.timer [currentLevel-1] == 0) {
			uiHandler.timer.SetActive (false);
		}

		// Keeps the background whose index matches level.bg_ and destroys the rest.
		for (int i = 0; i < BG_.Length; i++) {
			if (i == level.bg_[currentLevel  -  1	]) {
				BG_ [i].SetActive (true);
			} else {
				Destroy (BG_[i].gameObject);
			}
		}

		// bullEyeType picks the prefab; bullEyePostion picks which child of BullEyePosition gives
		// its position and rotation.
		Instantiate (BullEye [level.bullEyeType [currentLevel - 1]], BullEyePosition.transform.GetChild (level.bullEyePostion [currentLevel - 1]).transform.position, BullEyePosition.transform.GetChild (level.bullEyePostion [currentLevel - 1]).transform.rotation);

		// levelTask columns: 0 score target, 1 ring target, 2 quiver arrows, 3 medal score, 4
		// record, 5 arrow icons, 6 aim offset, 7 ring value, 8 missed limit, 9 Totaltarget.
		levelTarget = level.levelTask [currentLevel - 1] [0];
		ringTarget = level.levelTask [currentLevel - 1] [1];
		missedArrowTarget = level.levelTask [currentLevel - 1] [8];
		MedalScoreTarget = level.levelTask [currentLevel - 1] [3];
		record = level.levelTask [currentLevel - 1] [4];
		Totaltarget = level.levelTask [currentLevel - 1] [9];

		// Half of column 6 is added to the x and y angles with integer division, so 7 adds 3
		// degrees to each.
		targetRotation = new Vector3 (Player[1].transform.eulerAngles.x + (level.levelTask [currentLevel - 1] [6] / 2), Player[1].transform.eulerAngles.y + (level.levelTask [currentLevel - 1] [6] / 2), Player[1].transform.eulerAngles.z);

		Player[1].transform.eulerAngles = targetRotation;


		levelstart.stateTextField [0].text = levelTarget + string.Empty;
		levelstart.stateTextField [1].text = ringTarget + string.Empty;
		levelstart.stateTextField [2].text = missedArrowTarget + string.Empty;
      
		levelstart.stateTextField [3].text = "MEDAL SCORE " + MedalScoreTarget;
		levelstart.stateTextField [4].text ="RECORD "+ record ;

		levelstart.taskTextField [0].text = "REQUIRE SCORE";
		// The levelTaskText row is chosen by the level's timer value, and the ring value is placed
		// between its two parts.
		levelstart.taskTextField [1].text = level.levelTaskText[level.timer[currentLevel-1]] [0] + level.levelTask [currentLevel-1] [7] + level.levelTaskText[level.timer[currentLevel-1]] [1] + string.Empty;
		levelstart.taskTextField [2].text = "MISSED ARROWS LESS THAN";
		levelstart.stageLevel.text = "STAGE - " + currentLevel;


		currentArrow = level.levelTask [currentLevel - 1] [5];
		totalArrow = level.levelTask [currentLevel - 1] [2];

		uiHandler.UI [0].GetComponent<ScreenPanel> ().RuningGameState [0].text = MainScore + "  /  " + levelTarget;
		uiHandler.UI [0].GetComponent<ScreenPanel> ().RuningGameState [1].text = level.levelTask [currentLevel - 1] [2] + string.Empty;
		// Shows the first currentArrow icons; the score methods hide them from the end backward.
		for (int i = 0; i < currentArrow; i++) {
			uiHandler.UI [0].GetComponent<ScreenPanel> ().currentarrow.transform.GetChild (i).gameObject.SetActive (true);
		}
	}



	public void updateScore(){
		sound.hitSource.Play ();


		Debug.Log (level.scoreType [currentLevel - 1]);
		// scoreType 0 uses ring scoring; any other value uses 500-point red target scoring.
		if (level.scoreType [currentLevel - 1] == 0) {
			updateScore1 ();
		} else {
			updateScore2 ();  
		}
		// Each scored shot ends in bulletCamera after this coroutine restores the cameras.
		StartCoroutine(delayFxCamera());
	}

	public IEnumerator delayFxCamera(){
		playerArrow.GetComponent<Renderer> ().enabled = true;
		// For two seconds of scaled time the follow camera keeps showing the hit.
		yield return new WaitForSeconds (2);
		Player [1].GetComponent<Camera> ().enabled = true;
		sfxCamera.transform.position = sfxCameraPosition;
		sfxCamera.GetComponent<FollowArrow> ().targetArrow = null;
		bulletCamera ();
	}

	void Pause(){
		panelNumbers = new int[]{ 4 };
		uiHandler.panel (panelNumbers);
		uiHandler.UI [4].GetComponent<Pause> ().stateTextField [0].text = levelTarget + string.Empty;
		uiHandler.UI [4].GetComponent<Pause> ().stateTextField [1].text = ringTarget + string.Empty;
		uiHandler.UI [4].GetComponent<Pause> ().stateTextField [2].text = missedArrowTarget + string.Empty;
		uiHandler.UI [4].GetComponent<Pause> ().taskTextField [0].text = "REQUIRE SCORE";
		uiHandler.UI [4].GetComponent<Pause> ().taskTextField [1].text = level.levelTaskText[level.timer[currentLevel-1]] [0] + level.levelTask [currentLevel-1] [7] + level.levelTaskText[level.timer[currentLevel-1]] [1];
		uiHandler.UI [4].GetComponent<Pause> ().taskTextField [2].text = "MISSED ARROWS LESS THAN";

		// While arrow icons remain, the missed-arrow task shows as not done; once they reach 0, it
		// is judged against a fixed limit of 4.
		if (currentArrow != 0) {
			uiHandler.UI [4].GetComponent<Pause> ().stateCompleted (MainScore >= levelTarget, ringTargets >= ringTarget, false);

		} else {
			
			uiHandler.UI [4].GetComponent<Pause> ().stateCompleted (MainScore >= levelTarget,ringTargets >= ringTarget, missedArrows < 4);
		}
		Ad.ShowInterstitial();
		// Freezes physics and scaled-time waits until Resume.
		Time.timeScale = 0;
	}
	void Resume(){
		Time.timeScale = 1;
		// Returns to the aiming panels once getReady has been pressed, otherwise to the pre-ready
		// panels.
		if (startGameStage >= 1) {
			panelNumbers = new int[]{ 0, 6 };
		}else if (startGameStage == 0) {
			panelNumbers = new int[]{ 0, 5 };
		}
		
		uiHandler.panel (panelNumbers);
		// A fresh interstitial is requested for the next pause.
		Ad.RequestInterstitial ();
	}
	void updateScore1(){
		
		panelNumbers = new int[]{ 7, 0 };
		uiHandler.panel (panelNumbers);
		// MainScore is only updated at the end of the method, so every check here sees this shot's
		// own points.
		if (currentScore - MainScore == 0) {
			missedArrows++;
			uiHandler.UI [7].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "MISS";
		} else if (currentScore - MainScore == 11) {
			uiHandler.UI [7].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = 10 + string.Empty;
		} else {
			uiHandler.UI [7].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = (currentScore - MainScore) + string.Empty;
		}
		Debug.Log (currentScore - MainScore);
		// Any shot worth at least column 7 counts as a ring hit.
		if (level.levelTask [currentLevel-1] [7] <= currentScore - MainScore) {
			ringTargets++;
		}

		// A hit of 9 or 10 gives one bonus arrow and 11 gives two; with the decrement below, a 10
		// leaves totalArrow unchanged and an 11 raises it by one.
		if (currentScore - MainScore <= 10 && currentScore - MainScore >= 9) {
			totalArrow++;
		} else if (currentScore - MainScore == 11) {
			totalArrow = totalArrow + 2;
		}

		// The score and ring flags are set once, so each completion banner appears only once.
		if (taskDone [0] == 0 && currentScore >= levelTarget) {
			taskDone [0] = 1;
			panelNumbers = new int[]{ 0, 6, 7, 8 };
			uiHandler.panel (panelNumbers);
			uiHandler.UI [8].transform.GetChild (0).GetComponent<Text> ().text = "SCORE TARGET COMPLETED";
		}

		if (taskDone [1] == 0 && ringTargets >= ringTarget) {
			taskDone [1] = 1;
			panelNumbers = new int[]{ 0, 6, 7, 8 };
			uiHandler.panel (panelNumbers);
			uiHandler.UI [8].transform.GetChild (0).GetComponent<Text> ().text = level.levelTask [currentLevel - 1] [7] + "  RING TARGET COMPLETED";
		}
		// The flag is set while misses stay under the limit and cleared once they reach it, so it
		// follows the latest count.
		if (taskDone [2] == 0 && missedArrows < missedArrowTarget) {
			taskDone [2] = 1;
		} else if (missedArrows >= missedArrowTarget) {
			taskDone [2] = 0;
		}
		MainScore = currentScore;
		// Each shot costs one arrow, and the icon at the new currentArrow index is hidden.
		totalArrow--;
		currentArrow--;
		uiHandler.UI [0].GetComponent<ScreenPanel> ().RuningGameState [0].text = MainScore+ " / "+ levelTarget;
		uiHandler.UI [0].GetComponent<ScreenPanel> ().RuningGameState [1].text = totalArrow+ string.Empty;
		uiHandler.UI [0].GetComponent<ScreenPanel> ().currentarrow.transform.GetChild (currentArrow).gameObject.SetActive(false);
	}

	void updateScore2(){
		panelNumbers = new int[]{ 7, 0 };
		uiHandler.panel (panelNumbers);
		if (currentScore - MainScore == 0) {
			missedArrows++;
			uiHandler.UI [7].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "MISS";
		} else  {
			uiHandler.UI [7].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = (currentScore - MainScore) + string.Empty;
		}

		// Only exactly 500 points counts as a red hit and earns a bonus arrow.
		if (currentScore - MainScore == 500) {
			ringTargets++;
			totalArrow++;
		}

		if (taskDone [0] == 0 && currentScore >= levelTarget) {
			taskDone [0] = 1;
			panelNumbers = new int[]{ 0, 6, 8, 7 };
			uiHandler.panel (panelNumbers);
			uiHandler.UI [8].transform.GetChild (0).GetComponent<Text> ().text = "SCORE TARGET COMPLETED";
		Debug.Log (MainScore);
		}
		if (taskDone [1] == 0 && ringTargets >= ringTarget) {
			taskDone [1] = 1;
			panelNumbers = new int[]{ 0,  6, 8, 7 };
			uiHandler.panel (panelNumbers);
			uiHandler.UI [8].transform.GetChild (0).GetComponent<Text> ().text = "RED TARGET COMPLETED";
		}
		if (taskDone [2] == 0 && missedArrows < missedArrowTarget) {
			taskDone [2] = 1;
		} else if (missedArrows >= missedArrowTarget) {
			taskDone [2] = 0;
		}
		MainScore = currentScore;
		// Here the counters stop at 0.
		if (totalArrow != 0) {
			totalArrow--;
		}
		if (currentArrow != 0) {
			currentArrow--;
		}
	
		uiHandler.UI [0].GetComponent<ScreenPanel> ().RuningGameState [0].text = MainScore+ " / "+ levelTarget;
		uiHandler.UI [0].GetComponent<ScreenPanel> ().RuningGameState [1].text = totalArrow+ string.Empty;
		uiHandler.UI [0].GetComponent<ScreenPanel> ().currentarrow.transform.GetChild (currentArrow).gameObject.SetActive(false);
	}

	/// <summary>
	/// 0 is a win; 1 and 2 both show failure panel 3 with zero coins earned.
	/// </summary>
	public void levelState(int taskNumber){

		if (taskNumber == 0) {
			panelNumbers = new int[]{ 2 };
			levelComplete.TotalCoin.text = totalCoin + string.Empty;
			levelComplete.stateCompleted (MainScore >= levelTarget, ringTargets >= ringTarget ,missedArrows < missedArrowTarget);
			levelComplete.stateTextField [0].text = levelTarget + string.Empty;
			levelComplete.stateTextField [1].text = ringTarget + string.Empty;
			levelComplete.stateTextField [2].text = missedArrowTarget + string.Empty;


			// Starting at 1 counts only the ring and missed-arrow flags, so totalTaskDone ranges
			// from 0 to 2.
			for (int i = 1; i < taskDone.Length; i++) {
				if (taskDone [i] == 1) {
					totalTaskDone++;
				}
			}

			// E.g. 3 arrows left and both tasks done gives 15 + 15 + 10 = 40 coins.
			int earnedCoin = 15 + totalArrow * 5 + totalTaskDone * 5;
			levelComplete.LevelCoin.text = "X " + earnedCoin;

			PlayerPrefs.SetInt ("Coin", earnedCoin + PlayerPrefs.GetInt ("Coin"));

			// E.g. MainScore 80 with the same counts gives 80 + 30 + 10 = 120, which is added to
			// TotalScore.
			int levelScore = MainScore + (totalArrow * 10) + (totalTaskDone * 5) ;
			int totalScore = PlayerPrefs.GetInt("TotalScore") + levelScore;
			PlayerPrefs.SetInt ("TotalScore", totalScore);
			levelComplete.LevelScore.text = "SCORE  " +levelScore;
			levelComplete.TotalCoin.text = PlayerPrefs.GetInt ("Coin") + string.Empty;
			levelComplete.taskTextField [0].text = "REQUIRE SCORE";
			levelComplete.taskTextField [1].text =   level.levelTaskText[level.timer[currentLevel-1]] [0] + level.levelTask [currentLevel-1] [7] +   level.levelTaskText[level.timer[currentLevel-1]] [1];
			levelComplete.taskTextField [2].text = "MISSED "+"\t"+"ARROWS "+"\t"+"LESS "+"\t"+"THAN";
			// Written when levelScore beats the medal score; it stores MainScore plus the arrow
			// bonus without the task bonus, under a zero-based level key.
			if (level.levelTask [currentLevel - 1] [3] < levelScore) {
				PlayerPrefs.SetInt ("record_" + (currentLevel - 1), (MainScore) + (totalArrow * 10));
			}
			// Two tasks give 3 stars, one gives 2, none gives 1.
			if (totalTaskDone == 2) {
				PlayerPrefs.SetInt ("Star_" + (currentLevel - 1), 3);
			} else if (totalTaskDone == 1) {
				PlayerPrefs.SetInt ("Star_" + (currentLevel - 1), 2);
			} else if (totalTaskDone == 0) {
				PlayerPrefs.SetInt ("Star_" + (currentLevel - 1), 1);
			}
			if (level.levelTask [currentLevel - 1] [3] <= levelScore) {
				PlayerPrefs.SetInt ("Medal_" + (currentLevel - 1), 1);
			}
			int levelCompleted = PlayerPrefs.GetInt ("LevelCompleted");
			// Progress only advances when this is the next unfinished level and it is below 20;
			// replays leave it unchanged.
			if (levelCompleted + 1 == currentLevel) {
				if (currentLevel < 20) {
					PlayerPrefs.SetInt ("LevelCompleted", levelCompleted + 1);
				}
			}
		

		} else if (taskNumber == 1) {
			panelNumbers = new int[]{3};
			uiHandler.panel (panelNumbers);
			uiHandler.UI [3].GetComponent<LevelFailed> ().TotalCoin.text = PlayerPrefs.GetInt ("Coin") + string.Empty;
			uiHandler.UI [3].GetComponent<LevelFailed> ().LevelCoin.text = string.Empty + 0;

		} else if (taskNumber == 2) {
			panelNumbers = new int[]{3};
			uiHandler.panel (panelNumbers);
			uiHandler.UI [3].GetComponent<LevelFailed> ().TotalCoin.text = PlayerPrefs.GetInt ("Coin") + string.Empty;
			uiHandler.UI [3].GetComponent<LevelFailed> ().LevelCoin.text = string.Empty + 0;
		}
		// The win branch's panel 2 is requested only here.
		uiHandler.panel (panelNumbers);
		// An interstitial follows every result.
		Ad.ShowInterstitial();

	}

}
