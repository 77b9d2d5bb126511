using UnityEngine;

public class MenuScript : MonoBehaviour {
	RectTransform myTransform;
	[SerializeField] GameObject GS; // GameScene
	[SerializeField] GameObject Arrow; // Стрелка рецепта
	float speed;
	bool moveIn; // Заезжает
	bool moveOut; // Уезжает
	
	void Start () {
		myTransform = this.GetComponent<RectTransform>();
		speed = 800;
	}
	
	/// <summary>
	/// Slides the new order's card into view; the ingredient buttons come back once it is there.
	/// </summary>
	private void StartMe () {
		Arrow.SetActive(true);
		moveIn = true;
	}
	
	private void MoveMenu () {
		GS.SendMessage("DisableButtons");
		moveOut = true;
	}
	
	void Update () {
		if (GameScene.paused == false) {
			float step = speed * Time.deltaTime;
			if (moveIn == true) {
				myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, new Vector3(0, 0, 0), step);
				if (myTransform.localPosition.x >= 0) {
					moveIn = false;
					GS.SendMessage("EnableButtons");
				}
			}
			if (moveOut == true) {
				myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, new Vector3(-400, 0, 0), step);
				if (myTransform.localPosition.x <= -400) {
					moveOut = false;
					// The served order's pictures go; the next customer comes while the stage lasts.
					for (int x = 0; x < GameScene.TempArray.Count; x++) {
						Destroy(GameScene.TempArray[x]);
					}
					GameScene.TempArray.Clear();
					if (GameScene.LevelTime > 0) {
						GS.SendMessage("CreateMenu");
					}
				}
			}
		}
	}
}
