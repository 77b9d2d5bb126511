/*
 * Handles the territory chooser's buttons. After an animation, a sound and a 0.3 s delay, tag "4"
 * opens a pop-up, tags "5" and "6" start a mode in GameScene, and any other tag picks a territory.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsButtonsScript : MonoBehaviour {

	private Animator myAnimator;
	private AudioSource myAudio;
	[SerializeField] private GameObject LevelsBoard;
	[SerializeField] private GameObject ChooseLevelsBoard;
	[SerializeField] private GameObject PopUp;


	private void Start () {
		GetComponent<Button>().onClick.AddListener(() => {ClickMethod();} );

		myAnimator = GetComponent<Animator>();
		myAudio = GetComponent<AudioSource>();
	}

	private void ClickMethod() {
		myAnimator.Play("ButtonAnimation");
		myAudio.Play();
		Invoke("DelayMethod", 0.3f);
	}
	
	private void DelayMethod() {
		if(tag=="4")
		{
			ChooseLevelsBoard.SetActive(false);
			PopUp.SetActive(true);
		}
		else if(tag=="5" || tag=="6")
		{
			// Tags "5" and "6" start modes 2 and 3.
			PlayerPrefs.SetInt("mode", int.Parse(tag)-3);
			LoadingScreen.show();
			Application.LoadLevel ("GameScene");
		}
		else
		{
			// terr must be set before LevelsBoard is activated, since the board's OnEnable reads
			// it.
			LevelBoardScript.terr = int.Parse(tag);
			ChooseLevelsBoard.SetActive(false);
			LevelsBoard.SetActive(true);
		}
	}
}
