using UnityEngine;

/// <summary>
/// Spins the arrow's fletching about the arrow's axis while enabled.
/// </summary>
public class AS_rotation : MonoBehaviour {
	public float speed = 720f;

	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.forward * speed * Time.deltaTime);
	}
}
