using UnityEngine;

public class PlateScript : MonoBehaviour {
	Transform myTransform;
	float speed;
	bool move;
	
	void Start () {
		myTransform = this.GetComponent<Transform>();
		speed = 10.0f;
	}
	
	private void MovePlate () {
		move = true;
	}
	
	void Update () {
		if (move == true) {
			float step = speed * Time.deltaTime;
			myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(6.17f, -0.29f, -2f), step);
			// Out of view on the right the served pieces go, before the next order takes one.
			if (myTransform.position.x >= 6.17f) {
				move = false;
				for (int x = 0; x < GameScene.DoneArray.Count; x++) {
					Destroy(GameScene.DoneArray[x]);
				}
				GameScene.DoneArray.Clear();
				this.gameObject.SetActive(false);
			}
		}
	}
}
