/*
 * Wraps the Advertisements banner for the game: one call both loads and shows it, and the others
 * only show it or hide it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour {
	
	public void RequestBanner () {
		Advertisement.Banner.Load();
		Advertisement.Banner.Show();
	}
	
	public void ShowBanner () {
		Advertisement.Banner.Show();
	}
	
	public void CloseBanner () {
		Advertisement.Banner.Hide();
	}
}
