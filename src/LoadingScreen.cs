using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	static LoadingScreen instance;
	[SerializeField] GameObject Loading; // Картинка загрузки
	AudioSource myMusic; // Музыка
	
	void Awake () {
		// Первый запуск: открывает пять ингредиентов первых заказов
		if (PlayerPrefs.GetInt("ingr1") != 1) {
			PlayerPrefs.SetInt("ingr1", 1);
			PlayerPrefs.SetInt("ingr4", 1);
			PlayerPrefs.SetInt("ingr11", 1);
			PlayerPrefs.SetInt("ingr15", 1);
			PlayerPrefs.SetInt("ingr18", 1);
		}
		// A second copy, from MainScene loaded again, leaves the first in place.
		if (instance != null) {
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		myMusic = this.GetComponent<AudioSource>();
	}
	
	void Start () {
		if (PlayerPrefs.GetInt("music") == 1) {
			myMusic.Play();
		}
	}
	
	public static void show () {
		instance.Loading.SetActive(true);
	}
	
	public static void hide () {
		instance.Loading.SetActive(false);
	}
	
	public static void PlayMusic () {
		instance.myMusic.Play();
	}
	
	public static void StopMusic () {
		instance.myMusic.Stop();
	}
}
