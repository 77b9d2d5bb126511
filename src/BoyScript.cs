using UnityEngine;

public class BoyScript : MonoBehaviour {
	Transform myTransform;
	bool move1;
	bool move2;
	float speed;
	
	void Start () {
		
		myTransform = this.GetComponent<Transform>();
		
		move1 = true;
		
		speed = 2.9f;
		
	}
	
	/// <summary>
	/// Switches to the faster second walk, heading right to x 6.17.
	/// </summary>
	private void CompleteMe () {
		speed = 5.0f;
		move1 = false;
		move2 = true;
	}
	private void OnBecameInvisible () {
		this.gameObject.SetActive(false);
	}
	
	
	
	
	void Update () {
		if (GameScene.paused == false) {
			if (move1 == true) {
				float spd1 = speed * Time.deltaTime;
				myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(-2.83f, 1.1f, -1), spd1);
				// MoveTowards lands exactly on the target, so this check ends the first walk. It
				// assumes the figure starts left of it.
				if (myTransform.position.x >= -2.83f) {
					move1 = false;
				}
			}
			if (move2 == true) {
				float spd2 = speed * Time.deltaTime;
				myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(6.17f, 1.1f, -1), spd2);
				if (myTransform.position.x >= 6.17f) {
					move2 = false;
				}
			}
		}
	}
}
