/*
 * Holds the timed reaction of a Target_4 object, run as the dropWater coroutine.
 */
using UnityEngine;
using System.Collections;

public class levelType4 : MonoBehaviour {
	public FixedRotation fixedRotation;
	public Ypostion yposition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Untagging stops the arrow's Target_4 branch from matching this object again. After switching
	/// fixedRotation's target and showing its first child, the coroutine waits 1 s before advancing
	/// yposition's target, then 5 s before restoring both.
	/// </summary>
	public IEnumerator dropWater(){
	gameObject.tag = "Untagged";
	Destroy (gameObject.GetComponent<MeshCollider>());
	fixedRotation.targetObject = fixedRotation.targetRotation;
	fixedRotation.transform.GetChild(0).gameObject.SetActive(true);
	yield return new WaitForSeconds (1.0f);
	yposition.currentTarget++;
	yield return new WaitForSeconds (5.0f);
	fixedRotation.transform.GetChild(0).gameObject.SetActive(false);
	fixedRotation.targetObject = fixedRotation.defaultRotation;
	}
}
