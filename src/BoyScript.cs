/*
 * Slides the object in toward x -2.83 at 2.9 units per second, then back out toward x 6.17 at 5
 * after CompleteMe. It freezes while the game is paused and deactivates itself when no camera
 * renders it.
 */
using UnityEngine;

public class BoyScript : MonoBehaviour {
	Transform myTransform;
	bool moveIn;
	bool moveOut;
	float speed;
	
	void Start () {
		
		myTransform = this.GetComponent<Transform>();
		
		moveIn = true;
		
		speed = 2.9f;
		
	}
	
	/// <summary>
	/// Takes effect even if the inbound move is not finished.
	/// </summary>
	private void CompleteMe () {
		speed = 5.0f;
		moveIn = false;
		moveOut = true;
	}
	private void OnBecameInvisible () {
		this.gameObject.SetActive(false);
	}
	
	
	
	
	void Update () {
		if (GameScene.paused == false) {
			if (moveIn == true) {
				float step = speed * Time.deltaTime;
				myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(-2.83f, 1.1f, -1), step);
				// MoveTowards lands exactly on the target when it is within one step, so this
				// check ends the phase on arrival.
				if (myTransform.position.x >= -2.83f) {
					moveIn = false;
				}
			}
			if (moveOut == true) {
				float step = speed * Time.deltaTime;
				myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(6.17f, 1.1f, -1), step);
				if (myTransform.position.x >= 6.17f) {
					moveOut = false;
				}
			}
		}
	}
}
