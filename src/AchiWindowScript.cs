using UnityEngine;
using UnityEngine.UI;

public class AchiWindowScript : MonoBehaviour {
	[SerializeField] Text Descr;
	[SerializeField] Image Box;
	public static int group;
	public static int number;
	
	void OnEnable() {
		// Showing the popup marks achievement group_number as seen. Both must be set before
		// enabling, and number counts from 1.
		PlayerPrefs.SetInt("a" + group + "_" + number, 1);
		int k;
		if (Application.systemLanguage == SystemLanguage.Russian) {k = (group - 1) * 8 + 48;} else {k = (group - 1) * 8;}
		Box.sprite = Resources.Load("achievements/achieve-board/a" + group + "/a" + group + "_" + number, typeof(Sprite)) as Sprite;
		Descr.text = GameScene.DescrArray[number + k - 1];
	}
}
