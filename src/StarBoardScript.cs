using UnityEngine;
using UnityEngine.UI;

public class StarBoardScript : MonoBehaviour {
	[SerializeField] Text Result; // Заработано
	[SerializeField] GameObject[] Stars; // Звезды (только на StarBoard1)
	[SerializeField] GameObject GS; // GameScene
	
	void OnEnable () {
		Result.text = GameScene.TotalMoney.ToString();
		if (GameScene.mode != 1) {
			Result.text += " / " + GameScene.IceCount;
			return;
		}
		
		// One star for the goal, two from 1.25 times it, three from 1.5 times it.
		int goal = GameScene.MinimumScore[GameScene.stage - 1];
		int stars = 0;
		if (GameScene.TotalMoney >= goal * 1.5f) {
			stars = 3;
		} else if (GameScene.TotalMoney >= goal * 1.25f) {
			stars = 2;
		} else if (GameScene.TotalMoney >= goal) {
			stars = 1;
		}
		for (int i = 0; i < 3; i++) {
			Stars[i].SetActive(i < stars);
		}
		
		if (stars >= 1) {
			int best = PlayerPrefs.GetInt("level" + GameScene.stage);
			if (stars > best) {
				PlayerPrefs.SetInt("level" + GameScene.stage, stars);
			}
			if (PlayerPrefs.GetInt("unlocked") < GameScene.stage + 1) {
				PlayerPrefs.SetInt("unlocked", GameScene.stage + 1);
			}
			
			// Первая группа достижений: пройденные уровни, уровни на 3 звезды, собранные звезды
			if (best == 0) {
				AddAchi(1, 1);
				AddAchi(4, 1);
			}
			if (best < 3 && stars == 3) {
				AddAchi(0, 1);
				AddAchi(2, 1);
				AddAchi(3, 1);
				AddAchi(5, 1);
			}
			AddAchi(6, stars);
			AddAchi(7, stars);
			GS.SendMessage("SyncAchi");
		}
	}
	
	// Counts only while the achievement is not taken.
	private void AddAchi (int ind, int count) {
		if (PlayerPrefs.GetInt("a1_" + (ind + 1)) != 1) {
			GameScene.HaveArray[ind] += count;
		}
	}
}
