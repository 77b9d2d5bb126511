using UnityEngine;
using UnityEngine.UI;

public class AchiWindowScript : MonoBehaviour {
	[SerializeField] Text Descr;
	[SerializeField] Image Box;
	public static int i1;
	public static int i2;
	
	void OnEnable() {
		// Showing the popup marks achievement i1_i2 as seen. i1 and i2 must be set before
		// enabling, and i2 counts from 1.
		PlayerPrefs.SetInt("a" + i1 + "_" + i2, 1);
		int k;
		if (Application.systemLanguage == SystemLanguage.Russian) {k = (i1 - 1) * 8 + 48;} else {k = (i1 - 1) * 8;}
		Box.sprite = Resources.Load("achievements/achieve-board/a" + i1 + "/a" + i1 + "_" + i2, typeof(Sprite)) as Sprite;
		Descr.text = GameScene.DescrArray[i2 + k - 1];
	}
}
