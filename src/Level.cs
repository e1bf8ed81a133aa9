/*
 * Holds per-level data in parallel tables: levelTask has twenty rows of ten integers, one per
 * level, and scoreType has one entry per row. levelTaskText pairs a prefix and a suffix that wrap
 * a number in a task line. At Start, loadGameAssets overwrites column 4 of each levelTask row with
 * the saved PlayerPrefs value record_i, with i counted from zero. Code that reads that column
 * before Start sees the built-in value instead.
 */
using UnityEngine;

public class Level : MonoBehaviour {

//game level 1 type,x,y,z,record
public	int[][] levelTask = new int[][]{new int[]{25,1,4,100,0,5,-5,8,3,-1},
										new int[]{700,1,4,1000,0,3,-5,1,1,2},
										new int[]{25,1,3,80,0,3,-5,9,3,-1},//3
										new int[]{24,1,5,36,40,5,-5,9,3,4},
									 	new int[]{30,1,4,80,0,5,-5,9,3,8},
									 	new int[]{800,0,6,1200,4,6,-6,0,1,6},//6
									 	new int[]{1000,2,3,2500,40,5,-6,2,1,5},//7
									 	new int[]{1000,2,4,1600,40,5,-6,2,3,4},//8
									 	new int[]{400,0,4,1000,40,5,-6,0,1,9},
									 	new int[]{500,2,2,1500,40,4,-7,2,2,3},
									 	new int[]{36,5,3,54,40,6,-6,9,3,16},//11
									 	new int[]{700,2,3,1600,40,5,-6,2,3,5},//12
									 	new int[]{400,2,4,2000,40,5,-6,2,2,4},
									 	new int[]{500,2,4,2200,40,6,-6,2,1,6},
									 	new int[]{800,3,4,1000,40,4,-7,3,1,5},//15
									 	new int[]{1000,2,5,2500,40,5,-7,2,1,5},//16
									 	new int[]{1200,2,5,2000,40,5,-7,2,1,5},//17
									 	new int[]{1400,2,3,2200,40,6,-8,2,1,6},//18
									 	new int[]{1800,2,4,2300,40,6,-8,2,1,8},//19
									 	new int[]{2000,3,3,2400,40,6,-8,3,1,10},//20
									 };	

	public string[][] levelTaskText = new string[][]{new string[] {"MORE THAN "," RINGS"},
													new string[] {"MORE THAN "," RED TARGET"},
													new string[] {"MORE THAN "," Fruits"},
													new string[] {"MORE THAN "," Ballons"},
													new string[] {"MORE THAN "," Magical Fruits"}
													};
													
													

	
public int[] bullEyePostion;
public int[] bullEyeType;

public int[] levelStar;

public int[] bg_ = new int[]{};
public int[] timer = new int[]{};

public int[] scoreType = new int[]{0,1,0,0,0,1,1,1,0,1,0,1,1,1,1,1,1,1,1,1};

	// Use this for initialization
	void Start () 
	{
		Debug.Log (scoreType [6]);
		loadGameAssets ();
	}
	
	public void loadGameAssets(){
		for (int i = 0; i < levelTask.Length; i++) {
			// A key that was never saved reads as 0, so an unplayed level gets record 0.
			levelTask [i] [4] = PlayerPrefs.GetInt ("record_"+i);
		}
	}
}
