using UnityEngine;
using UnityEngine.UI;

public class BoardButtonsScript : MonoBehaviour {
	Animator myAnimator;
	AudioSource myAudio;
	[SerializeField] GameObject GS; // GameScene
	[SerializeField] GameObject Board; // Доска этой кнопки

	void Start () {
		this.GetComponent<Button>().onClick.AddListener(() => {ClickMethod();});
		myAnimator = this.GetComponent<Animator>();
		myAudio = this.GetComponent<AudioSource>();
	}
	private void ClickMethod () {
		myAnimator.Play("ButtonAnimation");
		myAudio.Play();
		Invoke("DelayMethod", 0.3f);
	}
	/// <summary>
	/// Tag 1 returns to the map, 2 rates, 3 starts the stage after the rate board, 4 closes the
	/// new ingredient for the star board.
	/// </summary>
	private void DelayMethod () {
		if (this.tag == "1") {
			GS.GetComponent<GameScene>().adsController.CloseBanner();
			GS.SendMessage("SyncAchi");
			Application.LoadLevel("MainScene");
		} else if (this.tag == "2" || this.tag == "3") {
			if (this.tag == "2") {
				PlayerPrefs.SetInt("rate", 1);
			}
			Board.SetActive(false);
			GS.SendMessage("StartAfterRate");
		} else if (this.tag == "4") {
			Board.SetActive(false);
			GS.SendMessage("ShowStarBoard");
		}
	}
}
