/*
 * Removes the GameObject this component is attached to whenever destroyMe is called.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {

	public void destroyMe(){
		Destroy (gameObject);
	}
}
