/*
 * Drives one level button. On enable it shows stars from its level's saved score. On click it
 * plays an animation and sound, then after 0.3 s either returns to the territory chooser (tag
 * "11") or saves the level and mode 1 and loads GameScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonsScript : MonoBehaviour {

	private Animator myAnimator;
	private AudioSource myAudio;
	[SerializeField] private GameObject LevelsBoard;
	[SerializeField] private GameObject ChooseLevelsBoard;
	[SerializeField] private GameObject[] Stars;


	private void Start () {
		GetComponent<Button>().onClick.AddListener(() => {ClickMethod();} );

		myAnimator = GetComponent<Animator>();
		myAudio = GetComponent<AudioSource>();
	}

	private void OnEnable () {
		if(tag!="11")
		{
			// The tag is the level's number within the territory, offset by ten per territory, so
			// tag 3 in territory 2 reads key "level13".
			var score = PlayerPrefs.GetInt("level" + (int.Parse(tag)+10*(LevelBoardScript.terr-1)));
			if(score>=1)
			{
				Stars[0].SetActive(true);
				Stars[1].SetActive(false);
				Stars[2].SetActive(false);
				if(score>=2)
				{
					Stars[1].SetActive(true);
					if(score==3)
					{
						Stars[2].SetActive(true);
					}
				}
			}
			else
			{
				Stars[0].SetActive(false);
				Stars[1].SetActive(false);
				Stars[2].SetActive(false);
			}
		}
	}

	private void ClickMethod() {
		myAnimator.Play("ButtonAnimation");
		myAudio.Play();
		// The 0.3 s delay lets the animation and sound start before the board switches or the
		// scene loads.
		Invoke("DelayMethod", 0.3f);
	}
	
	private void DelayMethod() {
		if(tag=="11")
		{
			LevelsBoard.SetActive(false);
			ChooseLevelsBoard.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("level", int.Parse(tag)+(LevelBoardScript.terr-1)*10);
			PlayerPrefs.SetInt("mode", 1);
			LoadingScreen.show();
			Application.LoadLevel ("GameScene");
		}
	}
}
