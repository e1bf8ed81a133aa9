using UnityEngine;

public class FollowArrow : MonoBehaviour {
	public bool follow;
	public GameObject targetArrow;
	int frameCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Counts the frames since a new arrow was assigned; the camera waits more than three
		// frames before following.
		frameCount++;
		
		if (targetArrow != null && frameCount > 3) {
			// Moves a fraction of the remaining distance each frame, so the camera eases in behind
			// the arrow.
			transform.position = Vector3.Lerp(transform.position, targetArrow.transform.position, Time.deltaTime * 5);
		}
		
		if (targetArrow == null) {
			frameCount = 0;
		}
	}
}
