/*
 * Each time its board is enabled, loads the art for the ingredient whose number is in the static
 * NewIngr into Ingr.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewIngrScript : MonoBehaviour {
	public static int NewIngr; // Открытый ингредиент
	[SerializeField] Image Ingr; // Его картинка
	
	void OnEnable () {
		Ingr.sprite = Resources.Load("game_scene/new_ingr/ingr" + NewIngr, typeof(Sprite)) as Sprite;
	}
}
