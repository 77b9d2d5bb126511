/*
 * Sets up a territory's level board on each enable: a title sprite chosen by territory and system
 * language, nine level buttons locked or opened from the saved "unlocked" count, and only the
 * current territory's ingredient markers shown, all keyed by the static terr that
 * LevelsButtonsScript writes before activating the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBoardScript : MonoBehaviour {

	[SerializeField] private Image Title;
	[SerializeField] private GameObject[] AddIng1;
	[SerializeField] private GameObject[] AddIng2;
	[SerializeField] private GameObject[] AddIng3;
	[SerializeField] private GameObject[] Locks;
	[SerializeField] private Button[] LevelButtons;

	public static int terr;


	private void OnEnable () {
		int lang = 1;
		if(Application.systemLanguage == SystemLanguage.Russian)
		{
			lang = 2;
		}
		Title.sprite = Resources.Load("game_scene/levels/title"+terr+"_"+lang, typeof(Sprite)) as Sprite;

		var unlocked = PlayerPrefs.GetInt("unlocked");
		for(int i=0; i<9; i++)
		{
			// Button i opens once unlocked reaches i+2+10(terr-1); in territory 2 button 0 needs
			// 12 and button 8 needs 20.
			if(i+2+(terr-1)*10<=unlocked)
			{
				Locks[i].SetActive(false);
				LevelButtons[i].enabled = true;
			}
			else
			{
				Locks[i].SetActive(true);
				LevelButtons[i].enabled = false;
			}
		}

		bool A = false;
		bool B = false;
		bool C = false;
		if(terr==1)
		{
			A = true;
			B = false;
			C = false;
		}
		else if(terr==2)
		{
			A = false;
			B = true;
			C = false;
		}
		else if(terr==3)
		{
			A = false;
			B = false;
			C = true;
		}
		// Exactly five entries of each array are toggled, and a terr outside 1 to 3 hides all
		// three sets.
		for(int i=0; i<=4; i++)
		{
			AddIng1[i].SetActive(A);
			AddIng2[i].SetActive(B);
			AddIng3[i].SetActive(C);
		}
	}

}
