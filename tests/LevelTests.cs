/*
 * Plays levels end to end by sending Host.Run commands (clicks, keys, drags, waits, hold-area
 * presses and arrow hits on named objects) and checking the screen text each one returns, along
 * with scene objects, components, Time.timeScale and saved prefs. Play gives every test the same
 * start by restarting the host, wiping the prefs file and opening the levels, since all tests
 * share the static engine. Aim, Draw and Shoot chain the steps from the intro to a scored hit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests {
	// Starts the game, picks the level from the level select and returns the intro screen.
	static string Play (int level, int car = 1) {
		Host.Start ();
		PlayerPrefs.DeleteAll ();
		// With LevelCompleted at 2 the level select lets 3_Level be pressed but not 4_Level, so 19
		// opens every level up to 20, enough for level 10 and for Next into 11.
		PlayerPrefs.SetInt ("LevelCompleted", 19);
		PlayerPrefs.SetInt ("car", car);
		Host.Run ("click Play");
		Host.Run ("click Drive_bttn");
		return Host.Run ("click " + level + "_Level");
	}

	static void Aim () {
		Host.Run ("click Btn_OK");
		Host.Run ("click Btn_getReady");
	}

	/// <summary>
	/// The first press starts drawing the bow and the second looses the arrow; no game time passes
	/// between them here.
	/// </summary>
	static void Draw () {
		Host.Run ("click Btn_FireInTheHole");
		Host.Run ("click Btn_FireInTheHole");
	}

	// Fires, hits the target and returns the screen at the hit; the view comes back 2 s later.
	static string Shoot (string target) {
		Draw ();
		string hit = Host.Run ("hit " + target);
		Host.Run ("wait 2.1");
		return hit;
	}

	static gamecontroller Game () {
		return Object.FindObjectOfType<gamecontroller> ();
	}

	static T Find<T> () where T : Component {
		return Object.FindObjectOfType<T> ();
	}

	[Fact]
	public void TheIntroShowsTheLevelsTargets () {
		string intro = Play (1);
		Assert.Contains ("text Task0: REQUIRE SCORE\ntext Task1: MORE THAN 8 RINGS\n", intro);
		Assert.Contains ("text State0: 25\n", intro);
		Assert.Contains ("text State3: MEDAL SCORE 100\n", intro);
		Assert.Contains ("text stageLevel: STAGE - 1\n", intro);
		Assert.DoesNotContain ("Timer", intro);
		Assert.True (GameObject.Find ("Background1"));
		Assert.False (GameObject.Find ("Background2"));
		Assert.Equal (new Vector3 (0, 0, 60), GameObject.Find ("ring_1").transform.position);
		Assert.True (Find<AD> ().loaded);
		Animation archer = GameObject.Find ("Archer1").GetComponent<Animation> ();
		Assert.Null (archer.playing);
		Host.Run ("wait 1");
		Assert.Equal ("Idle", archer.playing);
		Assert.Contains ("image ArrowIcon4: shown", Host.Run ("click Btn_OK"));
		Assert.Null (GameObject.Find ("ArrowIcon5"));
	}

	[Fact]
	public void GettingReadyShowsTheCarsArcherAndTheAim () {
		Play (1, 2);
		string ready = Host.Run ("click Btn_OK");
		Assert.Contains ("button Btn_getReady\n", ready);
		Assert.Equal ("Stand", GameObject.Find ("Archer2").GetComponent<Animation> ().playing);
		string aiming = Host.Run ("click Btn_getReady");
		Assert.Contains ("button Btn_FireInTheHole\n", aiming);
		Assert.Contains ("aim: 358, 358\n", aiming);
		Assert.Null (GameObject.Find ("Archer2"));
		Assert.Equal ("Aim", GameObject.Find ("Archer2Aiming").GetComponent<Animation> ().playing);
	}

	[Fact]
	public void DraggingTiltsTheAimWithinItsLimits () {
		Play (1);
		Aim ();
		// Angles wrap at 360, so 340 is -20 and 315 is -45: however far the drag goes, the first
		// value stays within 340 to 20 and the second within 315 to 45.
		Assert.Contains ("aim: 359, 359\n", Host.Run ("drag 200 -150"));
		Assert.Contains ("aim: 340, 45\n", Host.Run ("drag 100000 100000"));
		Assert.Contains ("aim: 340, 43\n", Host.Run ("drag -400 0"));
		Assert.Contains ("aim: 20, 315\n", Host.Run ("drag -100000 -100000"));
	}

	[Fact]
	public void FiringDrawsThenLoosesAnArrowThatTheCameraFollows () {
		Play (1);
		Aim ();
		Host.Run ("click Btn_FireInTheHole");
		Assert.Equal ("anim", GameObject.Find ("Archer1Aiming").GetComponent<Animation> ().playing);
		Assert.True (Find<Sound> ().bowSource.isPlaying);
		// Half a second of drawing fills the fire trigger to about half, and no arrow exists until
		// the second press.
		Host.Run ("wait 0.5");
		Assert.InRange (Find<UIHandler> ().fireTrigger.value, 0.4f, 0.6f);
		Assert.Null (Game ().Arrow);
		Host.Run ("click Btn_FireInTheHole");
		GameObject arrow = Game ().Arrow;
		Assert.Equal (790, arrow.GetComponent<Rigidbody> ().velocity.magnitude, 1);
		Assert.Same (arrow, Find<FollowArrow> ().targetArrow);
		Host.Run ("wait 0.2");
		Assert.InRange (Find<FollowArrow> ().transform.position.z, 1, arrow.transform.position.z - 1);

		Host.Run ("hit Ground");
		Host.Run ("wait 2.1");
		Host.Run ("down HoldArea");
		Assert.True (Find<UIHandler> ().fireTriggerStart);
		Host.Run ("up HoldArea");
		// A destroyed object tests false, so this shows the old arrow is gone once the hold area
		// is released, and a new arrow with a Rigidbody takes its place.
		Assert.False (arrow);
		Assert.True (Game ().Arrow.GetComponent<Rigidbody> ());
	}

	[Fact]
	public void HitsScoreAndMoveTheirTargets () {
		Play (1);
		Aim ();
		Draw ();
		Assert.Contains ("text HitPoints: 400\n", Host.Run ("hit Target_4"));
		GameObject pail = GameObject.Find ("Target_4");
		Assert.Equal ("Untagged", pail.tag);
		Assert.Same (pail.transform, Game ().Arrow.transform.parent);
		Assert.True (Find<Sound> ().hitSource.isPlaying);
		Assert.True (GameObject.Find ("Water"));
		Host.Run ("wait 1");
		Assert.Equal (1, Find<Ypostion> ().currentTarget);
		Assert.InRange (Find<FixedRotation> ().transform.localEulerAngles.z, 80, 90);
		Host.Run ("wait 5.2");
		Assert.False (GameObject.Find ("Water"));

		Draw ();
		Assert.Contains ("text HitPoints: 800\n", Host.Run ("hit Target_8"));
		Assert.False (GameObject.Find ("Target_8").GetComponent<MeshRenderer> ().enabled);
		Assert.True (GameObject.Find ("Half_1").GetComponent<Rigidbody> ());
	}

	[Fact]
	public void EachOtherTargetKindScoresAndGoes () {
		Play (1);
		Aim ();
		Assert.Contains ("text HitPoints: 200\n", Shoot ("Target_2"));
		Assert.Contains ("text HitPoints: 300\n", Shoot ("Target_3"));
		// Target_6 scores 6 hit points, not 600, and its stand Stand_6 goes too, as Stand_3 does.
		Assert.Contains ("text HitPoints: 6\n", Shoot ("Target_6"));
		Assert.Null (GameObject.Find ("Target_2"));
		Assert.Null (GameObject.Find ("Stand_3"));
		Assert.Null (GameObject.Find ("Stand_6"));
		Draw ();
		Assert.Contains ("text HitPoints: 700\n", Host.Run ("hit Target_7"));
		Assert.Null (GameObject.Find ("Target_7"));
		Assert.True (GameObject.Find ("BalloonBlast"));
	}

	[Fact]
	public void ARingShotScoresRefundsOrMisses () {
		Play (1);
		Aim ();
		Assert.Contains ("text Banner: 8  RING TARGET COMPLETED\n", Shoot ("ring_8"));
		// 8 and 10 add up to 18 of the 25 needed, and two shots leave 3 arrows.
		Assert.Contains ("text Score: 18 / 25\ntext Arrows: 3\n", Shoot ("ring_10"));
		// An 11 ring raises Arrows from 3 to 4 even though a shot was fired, and shows 10 hit
		// points.
		string eleven = Shoot ("ring_11");
		Assert.Contains ("text Arrows: 4\n", eleven);
		Assert.Contains ("text HitPoints: 10\n", eleven);
		string miss = Shoot ("Ground");
		Assert.Contains ("text Arrows: 3\n", miss);
		Assert.Contains ("text HitPoints: MISS\n", miss);
		Assert.Contains ("button Btn_FireInTheHole\n", Host.Run ("wait 0.1"));
	}

	[Fact]
	public void ARedTargetLevelCountsExactly500 () {
		Assert.Contains ("text Timer: \n", Play (2));
		Aim ();
		string red = Shoot ("Target_5");
		Assert.Contains ("text Banner: RED TARGET COMPLETED\n", red);
		Assert.Contains ("text Score: 500 / 700\ntext Arrows: 4\n", red);
		Assert.Contains ("text Banner: SCORE TARGET COMPLETED\n", Shoot ("Target_8"));
		Assert.Contains ("text LevelScore: SCORE  1340\n", Host.Run ("wait 0.1"));
	}

	[Fact]
	public void AWonLevelSavesProgressAndCoins () {
		Play (1);
		// Set after Play so that winning level 1 is what moves LevelCompleted, here from 0 to 1.
		PlayerPrefs.SetInt ("LevelCompleted", 0);
		PlayerPrefs.SetInt ("Coin", 30);
		Aim ();
		Shoot ("ring_11");
		Shoot ("ring_11");
		// Each ring_11 counts 10 toward the 25, so the third one, at 30, completes the score
		// target.
		Assert.Contains ("text Banner: SCORE TARGET COMPLETED\n", Shoot ("ring_11"));
		Shoot ("ring_11");
		Shoot ("ring_11");
		string won = Host.Run ("wait 0.1");
		Assert.Contains ("image Star0: shown white\nimage Star1: shown white\nimage Star2: shown white\n", won);
		// The level's 70 coins add to the 30 set above, giving 100 on screen and in the Coin pref.
		Assert.Contains ("text LevelCoin: X 70\ntext TotalCoin: 100\ntext LevelScore: SCORE  155\n", won);
		Assert.Equal (100, PlayerPrefs.GetInt ("Coin"));
		Assert.Equal (155, PlayerPrefs.GetInt ("TotalScore"));
		// Level 1 is kept under index 0 in the keys record_0, Star_0 and Medal_0.
		Assert.Equal (145, PlayerPrefs.GetInt ("record_0"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Star_0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Medal_0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompleted"));
		Assert.False (Find<AD> ().loaded);

		// Misses after the first shot take the missed-arrow star back.
		Host.Run ("click Btn_Retry");
		Aim ();
		Shoot ("ring_10");
		for (int i = 0; i < 3; i++) {
			Shoot ("Ground");
		}
		Shoot ("Target_8");
		// The star count drops from 3 to 2, so Star_0 keeps the latest result, not the best.
		Assert.Equal (2, PlayerPrefs.GetInt ("Star_0"));
	}

	[Fact]
	public void ALostLevelShowsTheFailedPanel () {
		Play (1);
		PlayerPrefs.SetInt ("Coin", 30);
		Aim ();
		for (int i = 0; i < 4; i++) {
			Shoot ("Ground");
		}
		string failed = Host.Run ("wait 0.1");
		// Four misses lose level 1: no coins are earned, the balance stays at 30 and there is no
		// Btn_Next.
		Assert.Contains ("text LevelCoin: 0\ntext TotalCoin: 30\nbutton Btn_Retry\nbutton Btn_Level\nbutton Btn_Menu\n", failed);
		Assert.DoesNotContain ("Btn_Next", failed);
		Assert.Equal (0, PlayerPrefs.GetInt ("Star_0"));
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeBringsItBack () {
		Play (1);
		Host.Run ("click Btn_OK");
		string paused = Host.Run ("key Escape");
		// Escape pauses by setting timeScale to 0, which makes Time.deltaTime 0 and stops timed
		// play.
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("text Task0: REQUIRE SCORE\ntext Task1: MORE THAN 8 RINGS\ntext Task2: MISSED ARROWS LESS THAN\ntext State0: 25\n", paused);
		Assert.Contains ("button Btn_Resume\n", paused);
		Assert.DoesNotContain ("Star", paused);
		Assert.False (Find<AD> ().loaded);
		string resumed = Host.Run ("key Escape");
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("button Btn_Pause\nbutton Btn_getReady\n", resumed);
		Assert.True (Find<AD> ().loaded);

		Host.Run ("click Btn_getReady");
		Shoot ("ring_10");
		string stars = Host.Run ("click Btn_Pause");
		// ring_10 meets Task1, more than 8 rings, but 10 falls short of the 25 in Task0, so only
		// Star1 shows.
		Assert.Contains ("image Star1: shown white\n", stars);
		Assert.DoesNotContain ("Star0", stars);
		Assert.Contains ("button Btn_FireInTheHole\n", Host.Run ("click Btn_Resume"));
	}

	[Fact]
	public void ResultButtonsLoadTheNextLevelOrLeave () {
		Play (10);
		Aim ();
		Shoot ("Target_7");
		Shoot ("Ground");
		Assert.Contains ("text stageLevel: STAGE - 11\n", Host.Run ("click Btn_Next"));
		Assert.Equal (11, PlayerPrefs.GetInt ("CurrentLevel"));
		Host.Run ("click Btn_OK");
		Host.Run ("key Escape");
		Assert.Contains ("text stageLevel: STAGE - 11\n", Host.Run ("click Btn_Retry"));
		// Leaving the pause through Retry or Menu puts timeScale back to 1.
		Assert.Equal (1, Time.timeScale);
		Host.Run ("click Btn_OK");
		Host.Run ("key Escape");
		Assert.StartsWith ("== MainMenu\n", Host.Run ("click Btn_Menu"));
		Assert.Equal (1, Time.timeScale);

		Play (3);
		Aim ();
		for (int i = 0; i < 3; i++) {
			Shoot ("Ground");
		}
		// Level 3 ends after three misses, one fewer than level 1, and Btn_Level returns to the
		// level select.
		Assert.StartsWith ("== LevelSelection\n", Host.Run ("click Btn_Level"));
	}
}
