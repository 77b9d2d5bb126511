/*
 * Handles the two buttons of the achievement popup. A click plays feedback and, after a delay,
 * either opens the full board or closes the popup and resumes play.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiWindowButtonsScript : MonoBehaviour {
	Animator myAnimator;
	AudioSource myAudio;
	[SerializeField] GameObject AchiBoard;
	[SerializeField] GameObject AchiWindow;
	[SerializeField] GameObject GS;

	void Start () {
		this.GetComponent<Button>().onClick.AddListener(() => {ClickMethod();});
		myAnimator = this.GetComponent<Animator>();
		myAudio = this.GetComponent<AudioSource>();
	}
	private void ClickMethod () {
		myAnimator.Play("ButtonAnimation");
		myAudio.Play();
		// The 0.3 second delay lets the animation and sound play first; tags other than "1" and
		// "2" do nothing.
		Invoke("DelayMethod", 0.3f);
	}
	private void DelayMethod () {
		if (this.tag == "1") {
			AchiWindow.SetActive(false);
			AchiBoard.SetActive(true);
		} else
		if (this.tag == "2") {
			GameScene.paused = false;
			AchiWindow.SetActive(false);
			GS.SendMessage("CheckAchi");
		}
	}
}
