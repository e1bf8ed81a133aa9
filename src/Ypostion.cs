using UnityEngine;

/// <summary>
/// Eases toward one of several preset heights, picked by currentTarget.
/// </summary>
public class Ypostion : MonoBehaviour {
		public Transform[] yPostion;
		public int currentTarget;
		public float speedFactor = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		updateYpostion ();
	}
	
	void updateYpostion(){
		// The factor is fixed per frame, so the speed depends on frame rate; currentTarget must be
		// a valid index.
		transform.localPosition = Vector3.Lerp (transform.localPosition, yPostion[currentTarget].localPosition,speedFactor);
		}
}
