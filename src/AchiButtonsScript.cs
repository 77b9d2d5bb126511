/*
 * Drives one button on the achievements board, identified by its tag. Tags "1" to "6" pick a page
 * of achievements and tag "7" closes the board and resumes play. On a Russian system, Start
 * replaces the sprite of page buttons 1 to 6, then caches the animator and sound and hooks the
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiButtonsScript : MonoBehaviour {
	
	Animator myAnimator;
	AudioSource mySound;
	[SerializeField]GameObject AchiBoard;
	[SerializeField]GameObject GS;
	
	void Start () {
		// Resources
		if (Application.systemLanguage == SystemLanguage.Russian) {
			// Tag "7" and any other tag keep the sprite set in the scene, as do all buttons on
			// other system languages.
			if (this.tag == "1") {this.GetComponent<Image>().sprite = Resources.Load("achievements/achieve-board/buttons/ba1", typeof(Sprite)) as Sprite;}
			if (this.tag == "2") {this.GetComponent<Image>().sprite = Resources.Load("achievements/achieve-board/buttons/ba2", typeof(Sprite)) as Sprite;}
			if (this.tag == "3") {this.GetComponent<Image>().sprite = Resources.Load("achievements/achieve-board/buttons/ba3", typeof(Sprite)) as Sprite;}
			if (this.tag == "4") {this.GetComponent<Image>().sprite = Resources.Load("achievements/achieve-board/buttons/ba4", typeof(Sprite)) as Sprite;}
			if (this.tag == "5") {this.GetComponent<Image>().sprite = Resources.Load("achievements/achieve-board/buttons/ba5", typeof(Sprite)) as Sprite;}
			if (this.tag == "6") {this.GetComponent<Image>().sprite = Resources.Load("achievements/achieve-board/buttons/ba6", typeof(Sprite)) as Sprite;}
		}
		
		
		myAnimator = this.GetComponent<Animator>();
		mySound = this.GetComponent<AudioSource>();
		
		this.GetComponent<Button>().onClick.AddListener(() => {ClickMethod();});
	}
	private void ClickMethod () {
		mySound.Play();
		myAnimator.Play("ButtonAnimation");
		// Closing restores the ad banner, unpauses the game and asks the scene object to run
		// CheckAchi.
		if (this.tag == "7") {
			GS.GetComponent<GameScene>().adsController.ShowBanner();
			AchiBoard.SetActive(false);
			GameScene.paused = false;
			GS.SendMessage("CheckAchi");
		} else {
			// The static tab must be set before the message, because ChangeAchi reads it to choose
			// the sprites, descriptions and progress for that page; a non-numeric tag makes
			// int.Parse throw.
			AchiBoardScript.tab = int.Parse(this.tag);
			AchiBoard.SendMessage("ChangeAchi");
		}
	}
}
