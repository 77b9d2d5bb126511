/*
 * Sets up the territory chooser. In Russian it swaps in localized background and button sprites,
 * and on each enable it re-decides which of the four territory buttons respond from the saved
 * "unlocked" count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsScript : MonoBehaviour {

	[SerializeField] private GameObject[] Buttons;
	[SerializeField] private Image But1;

	private void Start () {
		if(Application.systemLanguage == SystemLanguage.Russian)
		{
			GetComponent<Image>().sprite = Resources.Load("location/loc_fon_ru", typeof(Sprite)) as Sprite;
			But1.sprite = Resources.Load("location/loc_beach_ru", typeof(Sprite)) as Sprite;
			Buttons[0].GetComponent<Image>().sprite = Resources.Load("location/loc_city_ru", typeof(Sprite)) as Sprite;
			Buttons[1].GetComponent<Image>().sprite = Resources.Load("location/loc_count_ru", typeof(Sprite)) as Sprite;
		}
	}

	private void OnEnable () {
		// Starting with every button disabled means a count below 11 leaves all four unusable.
		Buttons[0].GetComponent<Button>().enabled = false;
		Buttons[2].GetComponent<Button>().enabled = false;
		Buttons[1].GetComponent<Button>().enabled = false;
		Buttons[3].GetComponent<Button>().enabled = false;

		// At 11 or more, buttons 0 and 2 respond, entry 4 hides and entry 5 shows, and button 2
		// gets the chip sprite. At 21 or more, buttons 1 and 3 also respond, button 3 gets the
		// chip sprite, and entry 5 hides again.
		if(PlayerPrefs.GetInt("unlocked")>=11)
		{
			Buttons[0].GetComponent<Button>().enabled = true;
			Buttons[1].GetComponent<Button>().enabled = false;
			Buttons[2].GetComponent<Button>().enabled = true;
			Buttons[3].GetComponent<Button>().enabled = false;
			Buttons[4].SetActive(false);
			Buttons[5].SetActive(true);
			Buttons[2].GetComponent<Image>().sprite = Resources.Load("location/chip", typeof(Sprite)) as Sprite;
			if(PlayerPrefs.GetInt("unlocked")>=21)
			{
				Buttons[1].GetComponent<Button>().enabled = true;
				Buttons[3].GetComponent<Button>().enabled = true;
				Buttons[5].SetActive(false);
				Buttons[3].GetComponent<Image>().sprite = Resources.Load("location/chip", typeof(Sprite)) as Sprite;
			}
		}

	}

}
