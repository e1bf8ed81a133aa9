/*
 * Runs the selection screen for two cars, whose current number 1 or 2 is kept in the static
 * carNumber. Ownership flags are read from PlayerPrefs car1 and car2 into iconOnOff, and coins
 * from Coin. Every change of car goes through checkLockIcon, which reloads those flags and updates
 * the arrow buttons, picture, lock icon and buy controls. Buying deducts the price and saves the
 * flag. Driving saves the chosen car only when it is owned, then loads level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {
	
	public GameObject _Camera;
	public float smooth;
	public Text TotalCoin;
	public static string player_car;
	public static int carNumber;
	public Text insufficient;
	public Image[] lockIcon;
	private Vector3 newPosition;
	private Button carButton1,carButton2,carButton3;
	public Button buy;
	public GameObject[] CostText;
	public GameObject[] BuyText;
	public Sprite[] car;
	public Image car_;

	private int totalCoins;
	/// <summary>
	/// Indexed by carNumber, so index 0 is unused; a value of 1 means owned.
	/// </summary>
	private int[] iconOnOff = new int[]{0,1,1};
	/// <summary>
	/// Also indexed by carNumber: car 1 costs nothing, car 2 costs 20000.
	/// </summary>
	private int[] price = new int[]{0,0,20000};
	
	public GameObject storePanel;
	
	//specs
	public Image[] specs;
	/// <summary>
	/// One row per car, read with carNumber-1, and one column per spec bar.
	/// </summary>
	public int[,] specsSize = new int[,]{{-50,-60,-80,-60},{-40,-50,-70,-30}};
	
	void Awake() {
	}

	void Start (){

		totalCoins = PlayerPrefs.GetInt ("Coin");
		loadGameData ();
		TotalCoin.text = ""+totalCoins;
		
		carButton1 =  GameObject.Find ("Next").GetComponent<Button> ();
		carButton2 =  GameObject.Find ("Prev").GetComponent<Button> ();
		carNumber = 1;
		checkLockIcon ();
		
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
			if (AudioListener.pause) {
				AudioListener.pause = false;
			}
		}
	}

	void Update () {
		changeStat();
		if(Input.GetKeyDown(KeyCode.Escape)){
		Application.LoadLevel("MainMenu");
		}
	}
	
	void loadGameData(){
	int car1 = PlayerPrefs.GetInt ("car1");
	int car2 = PlayerPrefs.GetInt ("car2");
	iconOnOff [1] = car1;
	iconOnOff [2] = car2;
	}
	
	void changeStat(){
	// Each frame the four bar widths move a deltaTime fraction of the way to their targets. At 60
	// fps that closes about 1.7% of the remaining gap per frame, so the bars ease in rather than
	// jump.
	float ss = Mathf.Lerp(specs[0].rectTransform.sizeDelta.x, specsSize[carNumber-1,0], 1.0f * Time.deltaTime);
	float sm = Mathf.Lerp(specs[1].rectTransform.sizeDelta.x, specsSize[carNumber-1,1], 1.0f * Time.deltaTime);
	float sc = Mathf.Lerp(specs[2].rectTransform.sizeDelta.x, specsSize[carNumber-1,2], 1.0f * Time.deltaTime);
	float sj = Mathf.Lerp(specs[3].rectTransform.sizeDelta.x, specsSize[carNumber-1,3], 1.0f * Time.deltaTime);
	specs[0].rectTransform.sizeDelta = new Vector2(ss,specs[0].rectTransform.sizeDelta.y);
	specs[1].rectTransform.sizeDelta = new Vector2(sm,specs[1].rectTransform.sizeDelta.y);
	specs[2].rectTransform.sizeDelta = new Vector2(sc,specs[2].rectTransform.sizeDelta.y);
	specs[3].rectTransform.sizeDelta = new Vector2(sj,specs[3].rectTransform.sizeDelta.y);
	}
	public void left_bttn(){
		if (carNumber > 1) {
			carNumber--;
			checkLockIcon ();
		}
	}
	
	public void right_bttn(){
		if (carNumber < 2) {
			carNumber++;
			checkLockIcon ();
		}
	}
	
	//funtion for store
	public void store(){	
	}
	
	/// <summary>
	/// busNumber must be 1 or 2, since specsSize has two rows and iconOnOff and price have three
	/// entries.
	/// </summary>
	public void busselection(int busNumber){
	carNumber = busNumber;
	checkLockIcon ();
	}
	
	public void Drive_bttn(){
		// Choosing a car that is not owned leaves the previously saved "car" value in place.
		if(carNumber == 1 && iconOnOff[carNumber] == 1){
		PlayerPrefs.SetInt("car",1);
		}
		if(carNumber == 2 && iconOnOff[carNumber] == 1){
		PlayerPrefs.SetInt("car",2);
		}
	Application.LoadLevel("LevelSelection");
	}
	
	public void Buy_bttn(){
		// For example, 25000 coins spent on car 2 leaves 5000. Car 1 costs 0, so buying it always
		// succeeds. When coins fall short, the store panel opens instead.
		if (totalCoins >= price[carNumber]) {
			totalCoins -= price[carNumber];
			PlayerPrefs.SetInt("Coin",totalCoins);
			
			if(carNumber == 1){
			PlayerPrefs.SetInt("car1",1);
			}
			if(carNumber == 2){
			PlayerPrefs.SetInt("car2",1);
			}
			
			checkLockIcon ();
			TotalCoin.text = ""+totalCoins;
			
		} else {
			storePanel.SetActive (true);
		}
	}
	
	public void Select_bttn(){
	Debug.Log ("Select_bttn");
	}
	
	public void Back_bttn(){
		Application.LoadLevel("MainMenu");
	}

	public void checkLockIcon(){
		
		if (carNumber == 1) {
			carButton1.interactable = false;
		} else {
			carButton1.interactable = true;
		}
		
		if (carNumber == 2) {
			carButton2.interactable = false;
		} else {
			carButton2.interactable = true;
		}

		car_.overrideSprite = car [carNumber - 1];
	
		storePanel.SetActive(false);
		// Reloading here picks up a purchase that was just saved.
		loadGameData ();
		if (iconOnOff [carNumber] == 1) {
			lockIcon [0].enabled = false;
			buy.interactable = false;
			BuyText[0].transform.parent.gameObject.SetActive(false);
			CostText[0].transform.parent.gameObject.SetActive(false);
			
		} else {
			
			// Only car 2 shows its cost label while locked.
			if(carNumber == 2){
				CostText[0].transform.parent.gameObject.SetActive(true);
			}
			CostText [0].GetComponent<Text>().text = ""+price [carNumber];

			lockIcon [0].enabled = true;
			buy.interactable = true;
			BuyText[0].transform.parent.gameObject.SetActive(true);
		}
	}
	
	
	public void storeBttn(){
		storePanel.SetActive (true);
	}
	
}
