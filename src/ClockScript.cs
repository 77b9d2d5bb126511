/*
 * Shows GameScene.LevelTime and counts it down once StartTimer is received, except while paused.
 * SetGreen and SetRed flash the text for half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockScript : MonoBehaviour {
	string TimeStr;
	Text myText;
	
	bool startTimer;
	
	void Start () {
		myText = this.GetComponent<Text>();
		myText.text = GameScene.LevelTime.ToString();
	}
	
	private void StartTimer () {
		startTimer = true;
	}
	
	private void SetGreen () {
		myText.color = Color.green;
		Invoke("SetNormalColor", 0.5f);
	}
	
	private void SetRed () {
		myText.color = Color.red;
		Invoke("SetNormalColor", 0.5f);
	}
	
	private void SetNormalColor () {
		myText.color = Color.white;
	}
	
	void Update () {
		if (GameScene.paused == false) {
			if (startTimer == true) {
				
				GameScene.LevelTime -= Time.deltaTime;
				// "00" rounds to a whole number of at least two digits, so 7.6 shows as "08".
				TimeStr = string.Format("{0:00}", GameScene.LevelTime);
				myText.text = TimeStr;
				
			}
		}
	}
}
