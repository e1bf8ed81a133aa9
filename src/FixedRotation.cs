using UnityEngine;

/// <summary>
/// Eases toward targetObject's rotation, which levelType4 sets to targetRotation or
/// defaultRotation. Child 0 is the water that levelType4 shows.
/// </summary>
public class FixedRotation : MonoBehaviour {
	public Transform targetObject;
	public Transform targetRotation;
	public Transform defaultRotation;
	public float speedFactor = 0.1f;

	// Update is called once per frame
	void Update () {
		transform.localRotation = Quaternion.Lerp (transform.localRotation, targetObject.localRotation, speedFactor);
	}
}
