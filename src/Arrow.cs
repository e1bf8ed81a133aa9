/*
 * Flies an arrow under physics and turns its first contact into scoring and target effects. Start
 * gives the arrow a gravity-free Rigidbody moving along its forward axis at MuzzleVelocity.
 * OnCollisionEnter branches on the tag of the object hit, and each target kind gets its own
 * reaction: it is knocked loose, split in two, replaced by a blast or handed to levelType4. Most
 * branches then call hitTarget, which adds points to the gamecontroller, pins the arrow to the
 * target and turns the arrow's MeshCollider off.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour {
	/// <summary>
	/// Set once the arrow has scored or reached the ground; the Target and Ground branches test it
	/// so the arrow does not score twice.
	/// </summary>
	public bool fire;
	private Vector3 initialVelocity;
	public float MuzzleVelocity=790f;
	public GameObject ballon_blast; 
	/// <summary>
	/// Running count of target hits, reloaded from PlayerPrefs and written back on each scoring
	/// hit.
	/// </summary>
	[HideInInspector]public int Bulleye;

	gamecontroller GameController;
	// Use this for initialization
	void Start () 
	{
		fire = false;
		
		initialVelocity = transform.forward * MuzzleVelocity;
		
		Rigidbody rf = gameObject.AddComponent<Rigidbody>();
		rf.useGravity  = false;
		rf.velocity = initialVelocity;
		
		// align arrow with velocity to give a feel of rotation
		transform.forward = initialVelocity.normalized;  
	}
	
	void FixedUdate(){
	}
	
	void OnTriggerEnter(Collider colldier){
		if (colldier.gameObject.tag == "CameraLimit") {
		}
	}
	
	void OnCollisionEnter (Collision collision) {
		// Plain targets score the number in their name once, and contacts[0] supplies the point
		// the arrow is snapped to.
		if (collision.gameObject.tag == "Target" && !fire) {
			hitTarget(collision.gameObject,collision.contacts[0].point,1);
			
		} else if (collision.gameObject.tag == "Target_2" ||collision.gameObject.tag == "Target_3" ||collision.gameObject.tag == "Target_5" ||collision.gameObject.tag == "Target_4"&& !fire) {	
			
				if (collision.gameObject.tag == "Target_2") {	
					
				if(collision.gameObject.GetComponent<Animator>()){
				collision.gameObject.GetComponentInParent<Animator>().enabled = false;
				}
					// The target is removed 1.5 seconds later. A Rigidbody is added only if none
					// exists, then pushed along world +z.
					Destroy(collision.gameObject,1.5f);
					if(!collision.gameObject.GetComponent<Rigidbody>()){
						collision.gameObject.AddComponent<Rigidbody>();
						collision.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100);
					}
				
				}else if (collision.gameObject.tag == "Target_3") {
					
				if(collision.gameObject.GetComponentInParent<Animator>()){
				collision.gameObject.GetComponentInParent<Animator>().enabled = false;
				}
				// Target_3 acts on the parent object, so the whole group falls and is removed, not
				// just the collider that was hit.
				Destroy(collision.gameObject.transform.parent.gameObject,1.5f);
				collision.gameObject.transform.parent.gameObject.AddComponent<Rigidbody>();
				collision.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100);
				
				}else if (collision.gameObject.tag == "Target_4") {
					// The coroutine is started from this arrow component, not from the target.
					StartCoroutine(collision.gameObject.GetComponent<levelType4>().dropWater());
				}else if (collision.gameObject.tag == "Target_5") {
					Destroy(collision.gameObject,1.5f);
					if(!collision.gameObject.GetComponent<Rigidbody>()){
						collision.gameObject.AddComponent<Rigidbody>();
						collision.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100);
					}
				}
			
				// All four of these tags score with multiplier 100.
				hitTarget(collision.gameObject,collision.contacts[0].point,100);
		}
		else if (collision.gameObject.tag == "Target_6") {
			hitTarget(collision.gameObject,collision.contacts[0].point,1);
			Destroy (collision.gameObject.transform.parent.gameObject, 0.5f);
		} else if (collision.gameObject.tag == "Target_7") {
			hitTarget(collision.gameObject,collision.contacts[0].point,100);
			// The blast effect is spawned at the target's pose under the same parent, so it goes
			// away with the parent two seconds later.
			GameObject ob = Instantiate(ballon_blast, collision.gameObject.transform.position,collision.gameObject.transform.rotation);
			ob.transform.parent = collision.gameObject.transform.parent;
			Destroy (collision.gameObject);
			Destroy (collision.gameObject.transform.parent.gameObject,2f);	
		}else if (collision.gameObject.tag == "Target_8") {
			// Hides the arrow's second child mesh, then swaps the target for its two child pieces,
			// each given a collider and a Rigidbody and pushed along +z, so the target breaks in
			// two.
			transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = false;
			hitTarget(collision.gameObject,collision.contacts[0].point,100);
			Destroy (collision.gameObject,2f);
			collision.gameObject.GetComponent<MeshRenderer> ().enabled = false;
			collision.gameObject.GetComponent<Collider> ().enabled = false;
			collision.gameObject.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
			collision.gameObject.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = true;
			collision.gameObject.transform.GetChild (0).gameObject.AddComponent<CapsuleCollider>();
			collision.gameObject.transform.GetChild (1).gameObject.AddComponent<CapsuleCollider>();
			collision.gameObject.transform.GetChild (0).gameObject.AddComponent<Rigidbody>();
			collision.gameObject.transform.GetChild (1).gameObject.AddComponent<Rigidbody>();
			collision.gameObject.transform.GetChild (0).gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100);
			collision.gameObject.transform.GetChild (1).gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100);
		}
		
		else if (collision.gameObject.tag == "Ground" && !fire) {
			// Reaching the ground adds no points, but updateScore is still called before the arrow
			// is removed.
			fire = true;
			GameController = FindObjectOfType<gamecontroller>();
			GameController.updateScore();
			transform.GetComponent<Rigidbody>().isKinematic = true;
			transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
			Destroy (gameObject);
			StartCoroutine(disableRigidBody());
		}
	}
	
	void collideArrow(){
	}
	
	void hitTarget(GameObject hitObj , Vector3 objPosition = default(Vector3), int scoreValue = 1){
		// The MeshCollider doubles as a once-only latch: it is turned off at the end of this
		// method, so any later call returns here without scoring again.
		if (!transform.GetComponent<MeshCollider> ().enabled) {
			return; 
		}
		Bulleye = PlayerPrefs.GetInt ("Bulleye")+1;
		PlayerPrefs.SetInt ("Bulleye", Bulleye);
		Time.timeScale = 1.0f;
		transform.GetChild (1).GetComponent<AS_rotation> ().enabled = false;
		// default(Vector3) is the zero vector, so a contact exactly at the world origin leaves the
		// arrow where it is.
		if (objPosition != default(Vector3)) {
			transform.position = objPosition;
		}
		
		fire = true;
		GameController = FindObjectOfType<gamecontroller>();
		// The hit object's name must contain an underscore followed by an integer. For example,
		// "Ring_5" with scoreValue 100 adds 500; a name without that pattern makes the index or
		// int.Parse throw.
		string[] nameParts = hitObj.name.Split('_');
		int targetNumber = int.Parse (nameParts [1])*scoreValue;
		GameController.currentScore += targetNumber;
				
		GameController.updateScore();
		transform.GetComponent<MeshCollider> ().enabled = false;
		transform.GetComponent<Rigidbody>().isKinematic = true;
		transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// The Rigidbody is stopped and then removed, so the arrow no longer moves under physics.
		Destroy (transform.GetComponent<Rigidbody>());
		StartCoroutine(disableRigidBody());
		// Parenting to the target makes the arrow move with it from now on.
		transform.parent = hitObj.transform;
	}
	
	IEnumerator disableRigidBody(){	
		yield return new WaitForSeconds (1.0f);
	}
}
