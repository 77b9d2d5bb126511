using UnityEngine;
using UnityEngine.UI;

public class ButtonsScript : MonoBehaviour {
	Animator myAnimator; // Аниматор
	AudioSource myAudio; // Звук
	[SerializeField] GameObject GS; // GameScene
	[SerializeField] GameObject Clock; // Часы
	[SerializeField] GameObject AchiBoard; // Доска достижений
	[SerializeField] GameObject Pause; //Пауза
	[SerializeField] AudioSource ErrorSound; // Звук ошибки
	int tagid; // Тэг кнопки (в виде числа)
	
	void Start () {

		this.GetComponent<Button>().onClick.AddListener(() => {ClickMethod();});
		
		// Every button tag must be numeric, or int.Parse throws.
		tagid = int.Parse(this.tag);
		
		// Tags 1 to 20 are ingredient buttons and have no animator, so they never play the
		// animation.
		if (tagid > 20) { // Для всех кнопок, кроме игровых фишек, присваивает компонент анимаций
			myAnimator = this.GetComponent<Animator>();
		}
		
		myAudio = this.GetComponent<AudioSource>();
		
		
		if ((GameScene.mode != 3) && (this.tag == "25")) {
			this.gameObject.SetActive(false); // Деактивирует кнопку безразмерности
		}
		
		if (this.tag == "22") { // Смена изображения кнопки включения/выключения музыки
			if (PlayerPrefs.GetInt("music") == 1) {
				this.GetComponent<Image>().sprite = Resources.Load("game_scene/buttons/button_2", typeof(Sprite)) as Sprite;
			} else {
				this.GetComponent<Image>().sprite = Resources.Load("game_scene/buttons/button_2.1", typeof(Sprite)) as Sprite;
			}
		}
	}
	
	private void ClickMethod () {
		// While paused, every click is ignored, including the music toggle.
		if (GameScene.paused == false) {
			
			// Анимация и звук (что нужно для всех кнопок)
			if (tagid > 20) {
				myAnimator.Play("ButtonAnimation");
			}
			myAudio.Play();
			
			if (tagid <= 20) { // Является ли кнопка игровой фишкой - то есть, ингредиентом из рецепта?
				
				IngrMethod();
				
			} else if (tagid == 21) { // Выход из игры
				
				GS.GetComponent<GameScene>().adsController.CloseBanner();
				GS.SendMessage("SyncAchi"); // Проверить достижения
				// Achievements are synced before the scene is replaced.
				Application.LoadLevel("MainScene");
				
			} else if (tagid == 22) { // Вкл/выкл музыка
				
				if (PlayerPrefs.GetInt("music") == 1) {
					PlayerPrefs.SetInt("music", 0);
					LoadingScreen.StopMusic();
					 this.GetComponent<Image>().sprite = Resources.Load("game_scene/buttons/button_2.1", typeof(Sprite)) as Sprite;
				} else {
					PlayerPrefs.SetInt("music", 1);
					LoadingScreen.PlayMusic();
					this.GetComponent<Image>().sprite = Resources.Load("game_scene/buttons/button_2", typeof(Sprite)) as Sprite;
				}
				
			} else if (tagid == 23) { // Кнопка достижения
				
				GS.GetComponent<GameScene>().adsController.CloseBanner();
				GS.SendMessage("SyncAchi"); // Проверить достижения
				// Pausing halts the clock, the walking figure and these buttons until play
				// resumes.
				GameScene.paused = true;
				AchiBoard.SetActive(true);
				
			} else if (tagid == 24) { // Кнопка паузы
				
				GS.SendMessage("SyncAchi"); // Проверить достижения
				GameScene.paused = true;
				Pause.SetActive(true);
				
			} else if (tagid == 25) { // Кнопка безразмерности
				
				if (GameScene.DoneArray.Count > 0) { // Если есть что убрать - убирает
					// Every finished item is hidden before the list is cleared.
					for (int x = 0; x < GameScene.DoneArray.Count; x++) {
						GameScene.DoneArray[x].gameObject.SetActive(false);
					}
					GameScene.DoneArray.Clear();
				} else { // Если нету, то просто звук
					ErrorSound.Play();
				}
				
			}
		}
		
	}
	
	
	private void IngrMethod() {
		// В случае, если нажали на игровую кнопку
		
		if (GameScene.mode != 3) {
			if (GameScene.MenuArray.Count > 0) { // Если кнопки для нажатия уже закончились - Просто воспроизводит звук
				// Ingredients must be pressed in MenuArray order; only its first entry matches.
				if (this.tag == GameScene.MenuArray[0].tag) { // Если первый ингредиент в списке совпадает с кнопкой, то
					GS.SendMessage("AddIngr", tagid);
				} else {
					if (GameScene.mode == 2) {
						Clock.SendMessage("SetRed"); // Говорит часам мигнуть
						// In mode 2 a wrong ingredient costs three seconds straight off the
						// countdown.
						GameScene.LevelTime -= 3; // Уменьшает время на 3 секунды в случае ошибки
					}
					ErrorSound.Play(); // Звук ошибки
				}
			} else {
				ErrorSound.Play();
			}
		} else {
			// Mode 3 skips the order check and passes every ingredient on.
			GS.SendMessage("AddIngr3", tagid);
		}
	}
}
