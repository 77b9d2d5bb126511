using UnityEngine;
using UnityEngine.UI;

public class AchiBoardScript : MonoBehaviour {

    [SerializeField] GameObject[] Smokes; // Дымок достижения (он виден, если достижение неполучено)
    [SerializeField] Text[] Descr; // Текст под достижением
    [SerializeField] RectTransform[] Progress; // Прогресс-бар
    [SerializeField] Image[] Blocks; // Картинка достижения
	public static int tab;
	
	private void OnEnable() {
		tab = 1;
		ChangeAchi();
	}
	
	private void ChangeAchi() {
		int k;
		// Russian texts follow the 48 English ones, eight per tab. For example, tab 2 in Russian
		// reads entries 56 to 63.
		if (Application.systemLanguage == SystemLanguage.Russian) {k = (tab - 1) * 8 + 48;} else {k = (tab - 1) * 8;}
		for (int x = 0; x < 8; x++) {
			
			// Текст
			Descr[x].text = GameScene.DescrArray[x + k];
			
			// Изменение картинки достижения
			Blocks[x].sprite = Resources.Load("achievements/achieve-board/a" + tab + "/a" + tab + "_" + (x+1), typeof(Sprite)) as Sprite;
			
			// Проверка на то, заработал ли он достижение
			int data = PlayerPrefs.GetInt("a"+tab+"_"+(x+1)+"_h");
			// NeedArray has no language offset, so it is indexed by tab alone.
			if (data < GameScene.NeedArray[(tab - 1) * 8 + x]) {
				// Достижение не получено, показывает прогресс-бар
				
				Smokes[x].SetActive(true);
				// The bar width is the saved count over the target. For example, 3 of 12 gives a
				// scale of 0.25.
				Progress[x].localScale = new Vector3(((float)data) / GameScene.NeedArray[(tab - 1) * 8 + x], 1, 1);
				
			} else {
				// Достижение получено
				Smokes[x].SetActive(false);
				Progress[x].localScale = new Vector3(1, 1, 1);
			}
		}
	}
}
