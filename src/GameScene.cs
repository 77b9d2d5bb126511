/*
 * Runs one stage of an ice-cream serving game. It builds a random order on a menu panel, stacks
 * the ingredients the player taps onto a plate, pays for and tallies achievement progress on each
 * finished order, and shows the end-of-stage boards once time runs out. Awake loads the score
 * thresholds, achievement targets, descriptions and saved counts. Start picks the background and
 * sorts unlocked ingredients into category lists. The first Update then starts the stage, either
 * directly or after the goal panel or rate board. Mode, stage, time, money and the menu and plate
 * lists are public statics, and progress is kept in PlayerPrefs keys shaped "a{group}_{n}"
 * (earned) and "a{group}_{n}_h" (count).
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class GameScene : MonoBehaviour {

	/// <summary>
	/// Awake forces this camera to a 4:3 aspect, so the fixed world positions used below assume
	/// that frame.
	/// </summary>
	[SerializeField] private Camera	MainCamera;
	[SerializeField] private GameObject[] Buttons;
	/// <summary>
	/// Order pieces still waiting to be added, front first. AddIngr removes entry 0 on each tap,
	/// and the order completes when the list is empty. The Create methods also read its last entry
	/// to stack the next piece 32 units higher.
	/// </summary>
	public static List<GameObject> MenuArray;
	/// <summary>
	/// Pieces already placed on the plate for the current order. Pay is three per entry, the recipe
	/// achievements read it by position (0 is the cone), and AddIngr3 uses its count to decide what
	/// may go next.
	/// </summary>
	public static List<GameObject>DoneArray;
	/// <summary>
	/// Topmost scoop on the plate. Toppings added after the first scoops are placed relative to its
	/// top edge, and every newly placed scoop replaces it.
	/// </summary>
	GameObject LastIce;
	/// <summary>
	/// Read from PlayerPrefs "mode". The code branches on 1, 2 and 3: 2 adds time per order, and 3
	/// has no generated menu and no timer.
	/// </summary>
	public static int mode;
	public AdsController adsController;

	[SerializeField] private GameObject Clock, Plate;
	[SerializeField] private Text MoneyText;
	[SerializeField] private GameObject RateBoard, NewIngrBoard;

	//Ingredients
	[SerializeField] private GameObject[] MenuIngr;
	/// <summary>
	/// Prefabs for placed pieces, indexed by tag id minus one, so tag 1 is GameIngr[0] and tag 20
	/// is GameIngr[19].
	/// </summary>
	[SerializeField] private GameObject[] GameIngr;
	[SerializeField] private GameObject[] LockButtons;
	[SerializeField] private GameObject[] OpenButtons;

	//Boards
	[SerializeField] private GameObject[] Boards;

	//Custumers
	[SerializeField] private GameObject[] Customers;
	[SerializeField] private SpriteRenderer Fon;


	[SerializeField] private GameObject LevelGoal;
	[SerializeField] private GameObject AchiWindow;
	[SerializeField] private AudioSource ErrorSound;

	/// <summary>
	/// Unlocked menu prefabs split by category in Start. None of them is created in mode 3.
	/// </summary>
	List<GameObject> ConeArray, IceArray, AddArray, UmbArray, VerhArray;
	[SerializeField] private RectTransform Menu;
	[SerializeField] private GameObject Arrow;
	[SerializeField] private GameObject StarBoard1, StarBoard2;
	RectTransform ArrowRect;
	GameObject CurrentCustomer;

	/// <summary>
	/// Receives the same pieces as MenuArray when an order is built, but nothing here removes
	/// entries from it.
	/// </summary>
	public static List<GameObject> TempArray;
	public static bool paused, active;
	GameObject CurrentPlate;

	/// <summary>
	/// Seconds left in the stage. It starts at 60 in Awake, gains 3 per finished order in mode 2,
	/// and Update ends the stage once it is zero or below.
	/// </summary>
	public static float LevelTime;
	[SerializeField] private GameObject MyTimer, Pause;
	public static int TotalMoney;

	/// <summary>
	/// One-based stage number from PlayerPrefs "level". ShowEnd reads MinimumScore[stage - 1], so
	/// it must be within 1..30.
	/// </summary>
	public static int stage;
	public bool win;

	/// <summary>
	/// Achievement targets laid out as (group - 1) * 8 + (n - 1). HaveArray shares this layout, and
	/// DescrArray holds the English texts at the same indices with the Russian ones 48 further on.
	/// </summary>
	public static int[] NeedArray;
	public static int[] HaveArray;
	public static int[] MinimumScore;
	public static string[] DescrArray;
	/// <summary>
	/// Set false in Start and true on the first Update, so the stage start sequence runs once.
	/// </summary>
	public static bool hided;
	public static int IceCount;
	AudioSource myAudio;
	/// <summary>
	/// Latches the end of the stage so ShowEnd runs only once, even though LevelTime stays at or
	/// below zero afterwards.
	/// </summary>
	bool end;

	void Awake() {
		MainCamera.aspect = 1.3333334f;
		mode = PlayerPrefs.GetInt("mode");
		LevelTime = 60;
		IceCount = 0;
		// Money needed to pass stage n sits at index n - 1. For example, stage 10 needs 100, and
		// stage 30 needs 200.
		MinimumScore = new int[30];
		MinimumScore[0] = 20;
		MinimumScore[1] = 40;
		MinimumScore[2] = 50;
		MinimumScore[3] = 60;
		MinimumScore[4] = 70;
		MinimumScore[5] = 80;
		MinimumScore[6] = 90;
		MinimumScore[7] = 100;
		MinimumScore[8] = 100;
		MinimumScore[9] = 100;
		MinimumScore[10] = 120;
		MinimumScore[11] = 120;
		MinimumScore[12] = 120;
		MinimumScore[13] = 140;
		MinimumScore[14] = 140;
		MinimumScore[15] = 150;
		MinimumScore[16] = 150;
		MinimumScore[17] = 160;
		MinimumScore[18] = 160;
		MinimumScore[19] = 160;
		MinimumScore[20] = 180;
		MinimumScore[21] = 180;
		MinimumScore[22] = 180;
		MinimumScore[23] = 190;
		MinimumScore[24] = 190;
		MinimumScore[25] = 200;
		MinimumScore[26] = 200;
		MinimumScore[27] = 200;
		MinimumScore[28] = 200;
		MinimumScore[29] = 200;


		// Same 48-slot layout as HaveArray. For example, group 2 tier 3 is (2 - 1) * 8 + 2 = 10,
		// the $1000 target.
		NeedArray = new int[48];
		NeedArray[0] = 5; //5 звезд на 3
		NeedArray[1] = 5;	//Пройти 5 уровней

		NeedArray[2] = 10; //10 звезд на 3
		NeedArray[3] = 20;//20 звезд на 3
		NeedArray[4] = 30;//30 уровней
		NeedArray[5] = 30;//30 уровней на 3 звезды

		NeedArray[6] = 200;
		NeedArray[7] = 500;

		NeedArray[8] = 100; //Заработать
		NeedArray[9] = 500;
		NeedArray[10] = 1000;
		NeedArray[11] = 5000;
		NeedArray[12] = 10000;
		NeedArray[13] = 25000;

		NeedArray[14] = 1; //Заработать за 1 уровень
		NeedArray[15] = 1;

		NeedArray[16] = 10;//10 моро клубничных
		NeedArray[17] = 20;//20 двойных лайм
		NeedArray[18] = 25;//25 лаванды
		NeedArray[19] = 30;//30 шоколадных киви
		NeedArray[20] = 50;//50 шоколадно малин с м+м
		NeedArray[21] = 50;//50 ананас с вишней
		NeedArray[22] = 100;//100 пиннап с трубой
		NeedArray[23] = 125;//125 шоколад с зонтиком



		NeedArray[24] = 10; //10 любых морожен
		NeedArray[25] = 50;//50 любых
		NeedArray[26] = 100;
		NeedArray[27] = 200;
		NeedArray[28] = 300;
		NeedArray[29] = 500;
		NeedArray[30] = 1000;
		NeedArray[31] = 5000;

		NeedArray[32] = 10; //10 трубочек
		NeedArray[33] = 30;//киви
		NeedArray[34] = 50;//клубника
		NeedArray[35] = 75;
		NeedArray[36] = 100;
		NeedArray[37] = 250;
		NeedArray[38] = 500; //мам
		NeedArray[39] = 1000;  

		NeedArray[40] = 10; //10 девочек ("a6_1")
		NeedArray[41] = 50;//50 мальчиков ("a6_2")
		NeedArray[42] = 100;//100 деток ("a6_3")
		NeedArray[43] = 200;//200 детей
		NeedArray[44] = 500;//500 детей
		NeedArray[45] = 100;//100 девочек
		NeedArray[46] = 100;//100 мальчиков
		NeedArray[47] = 1000;//1000 детей


		DescrArray = new string[96];
		//ENGLISH
		DescrArray[0] = "Complete 5 stages with 3 stars";
		DescrArray[1] = "Complete 5 stages"; 
		DescrArray[2] = "Complete 10 stages with 3 stars";
		DescrArray[3] = "Complete 20 stages with 3 stars";	
		DescrArray[4] = "Complete 30 stages";
		DescrArray[5] = "Complete 30 stages with 3 stars"; 
		DescrArray[6] = "Collect 200 stars";
		DescrArray[7] = "Collect 500 stars";

		DescrArray[8] = "Earn $100";
		DescrArray[9] = "Earn $500";
		DescrArray[10] = "Earn $1000";
		DescrArray[11] = "Earn $5000";
		DescrArray[12] = "Earn $10000";
		DescrArray[13] = "Earn $25000";
		DescrArray[14] = "Earn $150 during 1 stage";
		DescrArray[15] = "Earn $200 during 1 stage";

		DescrArray[16] = "Serve 10 strawberry ice-cream";
		DescrArray[17] = "Serve 20 double lime ice-cream";
		DescrArray[18] = "Serve 25 lavanda ice-cream";
		DescrArray[19] = "Serve 30 choko ice-cream with kiwi";
		DescrArray[20] = "Serve 50 choko-raspberries ice-cream with m&ms";
		DescrArray[21] = "Serve 50 pineapple ice-cream with cherry";
		DescrArray[22] = "Serve 100 pineapple ice-cream with tubule";
		DescrArray[23] = "Serve 125 choko ice-cream with umbrella";


		DescrArray[24] = "Serve 10 any ice-creams";
		DescrArray[25] = "Serve 50 any ice-creams";
		DescrArray[26] = "Serve 100 any ice-creams";
		DescrArray[27] = "Serve 200 any ice-creams";
		DescrArray[28] = "Serve 300 any ice-creams";
		DescrArray[29] = "Serve 500 any ice-creams";
		DescrArray[30] = "Serve 1000 any ice-creams";
		DescrArray[31] = "Serve 5000 any ice-creams";

		DescrArray[32] = "Serve 10 choko tubule";
		DescrArray[33] = "Serve 30 kiwi";
		DescrArray[34] = "Serve 50 strawberry";
		DescrArray[35] = "Serve 75 umbrella";
		DescrArray[36] = "Serve 100 cherry";
		DescrArray[37] = "Serve 250 cream";
		DescrArray[38] = "Serve 500 m&ms";
		DescrArray[39] = "Serve 1000 choko syrop";


		DescrArray[40] = "Feed 10 girls";
		DescrArray[41] = "Feed 50 boys";
		DescrArray[42] = "Feed 100 children";
		DescrArray[43] = "Feed 200 children";
		DescrArray[44] = "Feed 500 children";
		DescrArray[45] = "Feed 100 girls";
		DescrArray[46] = "Feed 100 boys";
		DescrArray[47] = "Feed 1000 children";


		//РУССКИЙ
		DescrArray[48] = "Завершить 5 уровней на 3 звезды";
		DescrArray[49] = "Завершить 5 уровней"; 
		DescrArray[50] = "Завершить 10 уровней на 3 звезды";
		DescrArray[51] = "Завершить 20 уровней на 3 звезды";	
		DescrArray[52] = "Завершить 30 уровней";
		DescrArray[53] = "Завершить 30 уровней на 3 звезды"; 
		DescrArray[54] = "Собрать 200 звезд";
		DescrArray[55] = "Собрать 500 звезд";

		DescrArray[56] = "Заработать $100";
		DescrArray[57] = "Заработать $500";
		DescrArray[58] = "Заработать $1000";
		DescrArray[59] = "Заработать $5000";
		DescrArray[60] = "Заработать $10000";
		DescrArray[61] = "Заработать $25000";
		DescrArray[62] = "Заработать $150 за 1 уровень";
		DescrArray[63] = "Заработать $200 за 1 уровень";

		DescrArray[64] = "Подать 10 клубничных морожен";
		DescrArray[65] = "Подать 20 дабл лайм морожен";
		DescrArray[66] = "Подать 25 лаванда морожен";
		DescrArray[67] = "Подать 30 шоколадных морожн с киви";
		DescrArray[68] = "Подать 50 шоколадно-малиновых морожен с m&ms";
		DescrArray[69] = "Подать 50 ананасовых морожен с вишней";
		DescrArray[70] = "Подать 100 ананасовых морожен с трубочкой";
		DescrArray[71] = "Подать 125 шоколадных морожен с зонтиком";


		DescrArray[72] = "Подать 10 любых морожен";
		DescrArray[73] = "Подать 50 любых морожен";
		DescrArray[74] = "Подать 100 любых морожен";
		DescrArray[75] = "Подать 200 любых морожен";
		DescrArray[76] = "SПодать 300 любых морожен";
		DescrArray[77] = "Подать 500 любых мороженs";
		DescrArray[78] = "Подать 1000 любых морожен";
		DescrArray[79] = "Подать 5000 любых морожен";

		DescrArray[80] = "Подать 10 шоколадных трубочек";
		DescrArray[81] = "Подать 30 киви";
		DescrArray[82] = "Подать 50 клубник";
		DescrArray[83] = "Подать 75 хонтиков";
		DescrArray[84] = "Подать 100 вишен";
		DescrArray[85] = "Подать 250 крема";
		DescrArray[86] = "Подать 500 m&ms";
		DescrArray[87] = "Подать 1000 шоколадный сироп";


		DescrArray[88] = "Накормить 10 девочек";
		DescrArray[89] = "Накормить 50 мальчиков";
		DescrArray[90] = "Накормить 100 детей";
		DescrArray[91] = "Накормить 200 детей";
		DescrArray[92] = "Накормить 500 детей";
		DescrArray[93] = "Накормить 100 девочек";
		DescrArray[94] = "Накормить 100 мальчиков";
		DescrArray[95] = "Накормить 1000 детей";


		// Loads saved counts from the "_h" keys. For example, i = 2 and j = 3 reads "a2_3_h" into
		// index 10. A key that is missing reads as 0.
		HaveArray = new int[48];
		for (int i = 1; i <= 6; i++) { //количество групп ачивок
			for(int j = 1; j <= 8; j++) {
				HaveArray[(i - 1) * 8 + j - 1] = PlayerPrefs.GetInt("a" + i + "_" + j + "_h");
			}
		}
	}

	void Start () {
		// Looks up the ads object by scene name. It must exist in the loaded scene for the banner
		// and ad calls later.
		adsController = GameObject.Find("AdsController").GetComponent<AdsController>();

		if (mode == 1) 
			Analytics.CustomEvent ("Mode", new Dictionary<string, object> { { "mode", "m1" } });
		else if (mode == 2) 
			Analytics.CustomEvent ("Mode", new Dictionary<string, object> { { "mode", "m2" } });
		else if (mode == 3)
			Analytics.CustomEvent ("Mode", new Dictionary<string, object> { { "mode", "m3" } });


		hided = false;
		paused = false;
		myAudio = GetComponent<AudioSource>();
		LastIce = new GameObject();
		stage = PlayerPrefs.GetInt("level");
		Debug.Log("ST"+stage);
		TotalMoney = 0;
		active = false;
		ArrowRect = Arrow.GetComponent<RectTransform>();
		// The background follows the territory chosen on the level board. Any value other than 1–3
		// keeps the sprite assigned in the scene.
		if (LevelBoardScript.terr == 1)
			Fon.sprite = Resources.Load("game_scene/fons/fon_beach", typeof(Sprite)) as Sprite;
		else if (LevelBoardScript.terr == 2)
			Fon.sprite = Resources.Load("game_scene/fons/fon_city", typeof(Sprite)) as Sprite;
		else if (LevelBoardScript.terr == 3)
			Fon.sprite = Resources.Load("game_scene/fons/fon_nature", typeof(Sprite)) as Sprite;

		// The plate list is created in every mode, while the menu and category lists are created
		// only outside mode 3, matching StartTimer, which builds menus only when mode is not 3.
		DoneArray = new List<GameObject>();
		if (mode == 3) {
			Boards[0].SetActive(false);
			Boards[1].SetActive(false);
		} else {
			MenuArray = new List<GameObject>();
			TempArray = new List<GameObject> ();
			ConeArray = new List<GameObject>();
			IceArray = new List<GameObject>();
			AddArray = new List<GameObject>();
			UmbArray = new List<GameObject>();
			VerhArray = new List<GameObject>();
		}

		// Mode 3 reveals all 20 ingredient buttons, regardless of what has been unlocked.
		if (mode == 3) 
		{
			for (int i= 0; i < 20; i++) 
			{
				OpenButtons [i].SetActive (true);
			}
		} 
		else 
		{ 
			// Button i follows PlayerPrefs "ingr{i+1}". Indices 0–1 are cones, 2–5 Verh, 6–9 Add,
			// 10–13 Umb and 14–19 scoops, so "ingr16" (i = 15) goes into IceArray. Locked
			// ingredients show their lock button instead.
			for (int i = 0; i < 20; i++) {
				if (PlayerPrefs.GetInt ("ingr" + (i + 1)) == 1) {
					OpenButtons [i].SetActive (true);
					if (i <= 1)
						ConeArray.Add (MenuIngr [i]);
					else if (i > 1 && i <= 5)
						VerhArray.Add (MenuIngr [i]);
					else if (i > 5 && i <= 9)
						AddArray.Add (MenuIngr [i]);
					else if (i > 9 && i <= 13)
						UmbArray.Add (MenuIngr [i]);
					else if (i > 13 && i <= 19)
						IceArray.Add (MenuIngr [i]);
				} else {
					LockButtons [i].SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Writes back only the counts that differ from what is stored, so achievement progress from
	/// this stage persists across scenes.
	/// </summary>
	void SyncAchi() {
		for (int i = 1; i <= 6; i++) { //количество групп ачивок
			for(int j = 1; j <= 8; j++) {
				if(PlayerPrefs.GetInt("a" + i + "_" + j + "_h") != HaveArray[(i - 1) * 8 + j - 1])
					PlayerPrefs.SetInt("a" + i + "_" + j + "_h", HaveArray[(i - 1) * 8 + j - 1]);
			}
		}
	}

	/// <summary>
	/// Starts play once the goal panel is done. Outside mode 3 it builds the first order and tells
	/// the timer object to run, then it unlocks the buttons and requests a banner.
	/// </summary>
	void StartTimer() {
		LevelGoal.SetActive(false);
		if (mode != 3) {
			CreateMenu();
			MyTimer.SendMessage("StartTimer");
		}
		EnableButtons();

		adsController.RequestBanner();
		// The "fullads" counter runs 0 (show ad, set to 2), then 2 → 1 → 0, so a full-screen ad is
		// attempted on every third stage start.
		if (PlayerPrefs.GetInt("fullads") == 0)
		{
			ShowAd();
			PlayerPrefs.SetInt("fullads", 2);
		}
		else
		{
			PlayerPrefs.SetInt("fullads", PlayerPrefs.GetInt("fullads") - 1);
		}

	}

	public void ShowAd()
	{
		// If no ad is ready, nothing is shown and the counter has already been reset by the
		// caller.
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}

	}

	/// <summary>
	/// Only active buttons (unlocked, or every button in mode 3) are touched. Toggling the Button
	/// component rather than the object keeps them visible but unclickable.
	/// </summary>
	void DisableButtons() {
		for (int i = 0; i < 20; i++) {
			if (OpenButtons [i].activeSelf) {
				OpenButtons [i].GetComponent<Button> ().enabled = false;
			}
		}
	}

	void EnableButtons() {
		for (int i = 0; i < 20; i++) {
			if (OpenButtons [i].activeSelf) {
				OpenButtons [i].GetComponent<Button> ().enabled = true;
			}
		}
	}


	/// <summary>
	/// Builds one order bottom-up: a customer, then a cone, then 1–3 scoops, then each optional
	/// piece with a 50% chance. Random.Range(0, 2) on ints returns 0 or 1. The order of calls
	/// matters because Verh, Add and Umb stack on the last MenuArray entry.
	/// </summary>
	void CreateMenu() {
		CreateCustomer();
		Menu.SendMessage("StartMe");
		CreateCone();
		CreateIce();
		int j = UnityEngine.Random.Range(0, 2);
		if (j == 1) {
			CreateVerh();
		}
		j = UnityEngine.Random.Range(0, 2);
		if (j == 1) {
			CreateAdd();
		}
		j = UnityEngine.Random.Range(0, 2);
		if (j == 1) {
			CreateUmb();
		}
		// Puts the arrow at -87, just above the cone at -92. AddIngr moves it up 31 for each piece
		// placed.
		ArrowRect.localPosition = new Vector3(0, -87, 0);
	}

	void CreateCustomer() {
		// Integer Random.Range excludes the upper bound, so any customer prefab can be picked.
		int t = UnityEngine.Random.Range(0, Customers.Length);
		CurrentCustomer = Instantiate(Customers[t], new Vector3(-5.6f, 1.2f, -1), Quaternion.identity) as GameObject;
	}

	void CreateCone() {
		// Expects at least one unlocked cone, because ConeArray[t] is read with no count check.
		int t = UnityEngine.Random.Range(0, ConeArray.Count);
		GameObject myCone = Instantiate(ConeArray[t], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
		RectTransform myRect = myCone.GetComponent<RectTransform>();
		// Assigning parent keeps the world position and scale, so localPosition and localScale are
		// set afterwards to place the piece inside the menu.
		myRect.parent = Menu.GetComponent<RectTransform>();
		myRect.localPosition = new Vector3(0, -92f, -2f);
		myRect.localScale = new Vector3(1, 1, 1);
		MenuArray.Add(myCone);
		TempArray.Add (myCone);
	}

	void CreateIce() {
		// Gives 1, 2 or 3 scoops at y -62, -30 and 2, each 32 apart. Scoops are picked
		// independently, so the same flavour can repeat.
		int scoops = UnityEngine.Random.Range(1, 4);
		for (int i = 1; i <= scoops; i++) {
			int j = UnityEngine.Random.Range(0, IceArray.Count);
			GameObject myIce = Instantiate(IceArray[j], new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
			RectTransform myRect = myIce.GetComponent<RectTransform>();
			myRect.parent = Menu.GetComponent<RectTransform>();		
			myRect.localScale = new Vector3(1, 1, 1);
			if (i == 1) {
				myRect.localPosition = new Vector3(0, -62f, -2f);
			} else if (i == 2) {
				myRect.localPosition = new Vector3(0, -30f, -2f);
			} else if (i == 3) {
				myRect.localPosition = new Vector3(0, 2f, -2f);
			}
			MenuArray.Add(myIce);
			TempArray.Add (myIce);
		}
	}

	void CreateVerh() {
		int t = UnityEngine.Random.Range(0, VerhArray.Count);
		GameObject myVerh = Instantiate(VerhArray[t], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
		RectTransform myRect = myVerh.GetComponent<RectTransform>();
		myRect.parent = Menu.GetComponent<RectTransform>();
		myRect.localScale = new Vector3(1, 1, 1);
		// Sits 32 above the current top piece. For example, with two scoops the top is at -30, so
		// this piece lands at 2.
		myRect.localPosition = new Vector3(0, MenuArray[MenuArray.Count - 1].GetComponent<RectTransform>().localPosition.y + 32, -2f);
		MenuArray.Add(myVerh);
		TempArray.Add (myVerh);
	}

	void CreateAdd() {
		// When no additions are unlocked, this step is skipped and the order simply has no
		// addition.
		if (AddArray.Count > 0) {
			int t = UnityEngine.Random.Range(0, AddArray.Count);
			GameObject myAdd = Instantiate(AddArray[t], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
			RectTransform myRect = myAdd.GetComponent<RectTransform>();
			myRect.parent = Menu.GetComponent<RectTransform>();
			myRect.localScale = new Vector3(1, 1, 1);
			myRect.localPosition = new Vector3(0, MenuArray[MenuArray.Count - 1].GetComponent<RectTransform>().localPosition.y + 32, -2f);
			MenuArray.Add(myAdd);
			TempArray.Add (myAdd);
		}
	}

	void CreateUmb() {
		int t = UnityEngine.Random.Range(0, UmbArray.Count);
		GameObject myUmb = Instantiate(UmbArray[t], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
		RectTransform myRect = myUmb.GetComponent<RectTransform>();
		myRect.parent = Menu.GetComponent<RectTransform>();
		myRect.localScale = new Vector3(1, 1, 1);
		myRect.localPosition = new Vector3(0, MenuArray[MenuArray.Count - 1].GetComponent<RectTransform>().localPosition.y + 32, -2f);
		MenuArray.Add(myUmb);
		TempArray.Add (myUmb);
	}

	/// <summary>
	/// Stacks tapped pieces with order rules but without a menu. First a cone (tag 1 or 2), then a
	/// scoop (tag 15 or above), then anything except a cone. Up to 9 pieces are accepted, since a
	/// count of 8 still passes. Any rejected tap plays the error sound and adds nothing.
	/// </summary>
	void AddIngr3(int tagid) {
		if (DoneArray.Count <= 8) {
			if (DoneArray.Count == 0) {
				if (tagid == 1 || tagid == 2) {
					GameObject myIngr = Instantiate(GameIngr[tagid - 1], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;

					if (!Plate.activeSelf) {
						Plate.SetActive(true);
					}

					// The plate is moved to its serving spot whenever a new stack starts, because
					// CompleteMenu sends it away after each order.
					Plate.GetComponent<Transform>().position = new Vector3(0.75f, -0.29f, -2f);
					myIngr.transform.SetParent(Plate.GetComponent<Transform>());
					myIngr.GetComponent<Transform>().localPosition = new Vector3(-0.03f, 0.57f, -2f);
					DoneArray.Add(myIngr);
				} else {
					ErrorSound.Play();
				}
			} else if (DoneArray.Count == 1) {
				if (tagid >= 15) {
					GameObject myIngr = Instantiate(GameIngr[tagid - 1], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
					myIngr.transform.SetParent(Plate.GetComponent<Transform>());
					// Sits the scoop at the cone's centre plus half of the cone's rendered height,
					// which is roughly on top of it.
					myIngr.GetComponent<Transform>().localPosition = new Vector3(-0.03f, DoneArray[DoneArray.Count - 1].GetComponent<Transform>().localPosition.y + DoneArray[DoneArray.Count - 1].GetComponent<SpriteRenderer>().bounds.size.y / 2, -2f);
					DoneArray.Add(myIngr);
					LastIce = myIngr;
				} else {
					ErrorSound.Play();
					Debug.Log("ZA$EM");
				}
			} else {
				
				if(tagid != 1 && tagid != 2){
					GameObject myIngr = Instantiate(GameIngr[tagid - 1], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
					myIngr.transform.SetParent(Plate.GetComponent<Transform>());
					// Each piece starts at the top of LastIce. For example, LastIce at y 0.9 with
					// height 0.4 gives 1.1, and tags 4–6 then drop a quarter of the height to 1.0.
					// The other tags get their own fixed or height-based nudges, and a z of +1
					// puts some pieces behind.
					myIngr.GetComponent<Transform>().localPosition = new Vector3(-0.03f, LastIce.GetComponent<Transform>().localPosition.y + LastIce.GetComponent<SpriteRenderer>().bounds.size.y / 2, -2f);
					if (tagid >= 15) {
						LastIce = myIngr;
					} else if (tagid == 4 || tagid == 5 || tagid == 6) {
						myIngr.GetComponent<Transform>().localPosition += new Vector3(0,-LastIce.GetComponent<SpriteRenderer>().bounds.size.y / 4, 0);
					} else if (tagid == 11 || tagid == 12 || tagid == 13) {
						myIngr.GetComponent<Transform>().localPosition += new Vector3(-0.1f, LastIce.GetComponent<SpriteRenderer>().bounds.size.y / 6, 1);
					} else if (tagid == 14) {
						myIngr.GetComponent<Transform>().localPosition += new Vector3(0, -LastIce.GetComponent<SpriteRenderer>().bounds.size.y/2, 0);
					} else if (tagid == 9) {
						myIngr.GetComponent<Transform>().localPosition += new Vector3(0.1f, 0, 1);
					}
					else if (tagid == 10) {
						myIngr.GetComponent<Transform>().localPosition += new Vector3(0.25f, 0, 1);
					}
					else if (tagid == 8) {
						myIngr.GetComponent<Transform>().localPosition += new Vector3(0.15f, 0, 0);
					}
					DoneArray.Add(myIngr);
				} else {
					ErrorSound.Play();
				}
			} 
		} else {
			ErrorSound.Play();
		}


	}

	/// <summary>
	/// Places a tapped piece for a generated order. The tapped tag is not compared with the menu,
	/// and every tap consumes the front MenuArray entry. After the last entry is consumed, the
	/// order is paid.
	/// </summary>
	void AddIngr(int tagid)
	{
		ArrowRect.localPosition += new Vector3(0, 31, 0);
		GameObject myIngr = Instantiate(GameIngr[tagid - 1], new Vector3(0f, 0f, -2f), Quaternion.identity) as GameObject;
		if (!Plate.activeSelf) {
			Plate.SetActive(true);
		}
		Plate.GetComponent<Transform>().position = new Vector3(0.75f, -0.29f, -2f);
		myIngr.transform.SetParent(Plate.GetComponent<Transform>());
		Vector3 position;
		// The first piece takes the fixed cone spot. The second and third stack on the previous
		// piece, and later pieces stack on the top of LastIce.
		if(DoneArray.Count == 0)
			position = new Vector3(-0.03f, 0.57f, -2f);
		else if (DoneArray.Count <= 2)
			position = new Vector3(-0.03f, DoneArray[DoneArray.Count - 1].GetComponent<Transform>().localPosition.y + DoneArray[DoneArray.Count - 1].GetComponent<SpriteRenderer>().bounds.size.y / 2, -2f);
		else
			position = new Vector3(-0.03f, LastIce.GetComponent<Transform>().localPosition.y + LastIce.GetComponent<SpriteRenderer>().bounds.size.y / 2, -2f);

		myIngr.GetComponent<Transform>().localPosition = position;
		if (tagid == 4 || tagid == 5 || tagid == 6) {
			myIngr.GetComponent<Transform>().localPosition += new Vector3(0,-LastIce.GetComponent<SpriteRenderer>().bounds.size.y / 4, 0);
		} else if (tagid == 11 || tagid == 12 || tagid == 13) {
			myIngr.GetComponent<Transform>().localPosition += new Vector3(-0.1f, LastIce.GetComponent<SpriteRenderer>().bounds.size.y / 6, 1);
		} else if (tagid == 14) {
			myIngr.GetComponent<Transform>().localPosition += new Vector3(0, -LastIce.GetComponent<SpriteRenderer>().bounds.size.y/2, 0);
		} else if (tagid == 9) {
			myIngr.GetComponent<Transform>().localPosition += new Vector3(0.1f, 0, 1);
		}
		else if (tagid == 10) {
			myIngr.GetComponent<Transform>().localPosition += new Vector3(0.25f, 0, 1);
		}
		else if (tagid == 8) {
			myIngr.GetComponent<Transform>().localPosition += new Vector3(0.15f, 0, 0);
		}
		DoneArray.Add(myIngr);
		// LastIce is updated after the offsets above, so a new scoop's own offset was computed
		// from the previous top scoop.
		if (tagid >= 15) {
			LastIce = myIngr;
		}
		MenuArray.Remove(MenuArray[0]);
		if (MenuArray.Count == 0) {
			CompleteMenu();
		}

	}

	/// <summary>
	/// Pays 3 per placed piece, so a cone, two scoops and a topping earn $12. The achievement
	/// counters are updated before CheckAchi, so a target reached by this order is shown at once.
	/// </summary>
	void CompleteMenu() {
		myAudio.Play ();
		int pay = DoneArray.Count * 3;
		TotalMoney += pay;
		IceCount++;
		MoneyText.text = TotalMoney.ToString();
		EndMenuAchi(pay);
		Menu.SendMessage("MoveMenu");
		Arrow.SetActive(false);
		Plate.SendMessage("MovePlate");
		CurrentCustomer.SendMessage("CompleteMe");
		// Mode 2 extends the stage by 3 seconds per served order and signals the clock.
		if (mode == 2) {
			Clock.SendMessage("SetGreen");
			LevelTime += 3;
		}
		CheckAchi();
	}

	void EndMenuAchi(int pay) {
		// Nested ladder: a tier counts only while it is unearned, and an earned higher tier stops
		// all lower ones too. Money progress adds this order's pay.
		if (PlayerPrefs.GetInt("a2_6") != 1) { //прогресс заработка
			HaveArray[13] += pay;
			if (PlayerPrefs.GetInt("a2_5") != 1) {
				HaveArray[12] += pay;
				if (PlayerPrefs.GetInt("a2_4") != 1) {
					HaveArray[11] += pay;
					if (PlayerPrefs.GetInt("a2_3") != 1) {
						HaveArray[10] += pay;
						if (PlayerPrefs.GetInt("a2_2") != 1) {
							HaveArray[9] += pay;
							if (PlayerPrefs.GetInt("a2_1") != 1) {
								HaveArray[8] += pay;
							}
						}
					}
				}
			}
		}

		//Прогресс скормить любых морожен
		if (PlayerPrefs.GetInt("a4_8") != 1) {
			HaveArray[31]++;
			if (PlayerPrefs.GetInt("a4_7") != 1) {
				HaveArray[30]++;
				if (PlayerPrefs.GetInt("a4_6") != 1) {
					HaveArray[29]++;
					if (PlayerPrefs.GetInt("a4_5") != 1) {
						HaveArray[28]++;
						if (PlayerPrefs.GetInt("a4_4") != 1) {
							HaveArray[27]++;
							if (PlayerPrefs.GetInt("a4_3") != 1) {
								HaveArray[26]++;
								if (PlayerPrefs.GetInt("a4_2") != 1) {
									HaveArray[25]++;
									if (PlayerPrefs.GetInt("a4_1") != 1) {
										HaveArray[24]++;
									}
								}
							}
						}
					}
				}
			}
		}

		//Подать детям
		if (PlayerPrefs.GetInt("a6_8") != 1) {
			HaveArray[47]++;
			if (PlayerPrefs.GetInt("a6_5") != 1) {
				HaveArray[44]++;
				if (PlayerPrefs.GetInt("a6_4") != 1) {
					HaveArray[43]++;
					if (PlayerPrefs.GetInt("a6_3") != 1) {
						HaveArray[42]++;
					}
				}
			}
		}

		//Подать девочкам и мальчикам
		if (int.Parse(CurrentCustomer.tag) == 1) {
			if (PlayerPrefs.GetInt("a6_7") != 1) {
				HaveArray[46]++;
				if (PlayerPrefs.GetInt("a6_2") != 1) {
					HaveArray[41]++;
				}
			}
		} else {
			if (PlayerPrefs.GetInt("a6_6") != 1) {
				HaveArray[45]++;
				if (PlayerPrefs.GetInt("a6_1") != 1) {
					HaveArray[40]++;
				}
			}
		}

		// Counts each placed topping by tag, so two pieces with the same tag add two.
		for (int i = 0; i < DoneArray.Count; i++) {

			if (DoneArray[i].tag == "11") {
				if (PlayerPrefs.GetInt("a5_1") != 1) {
					HaveArray[32]++;
				}
			} else if (DoneArray[i].tag == "9") {
				if (PlayerPrefs.GetInt("a5_2") != 1) {
					HaveArray[33]++;
				}
			} else if (DoneArray[i].tag == "8") {
				if (PlayerPrefs.GetInt("a5_3") != 1) {
					HaveArray[34]++;
				}
			} else if (DoneArray[i].tag == "12") {
				if (PlayerPrefs.GetInt("a5_4") != 1) {
					HaveArray[35]++;
				}
			} else if (DoneArray[i].tag == "7") {
				if (PlayerPrefs.GetInt("a5_5") != 1) {
					HaveArray[36]++;
				}
			} else if (DoneArray[i].tag == "3") {
				if (PlayerPrefs.GetInt("a5_6") != 1) {
					HaveArray[37]++;
				}
			} else if (DoneArray[i].tag == "14") {
				if (PlayerPrefs.GetInt("a5_7") != 1) {
					HaveArray[38]++;
				}
			} else if (DoneArray[i].tag == "4") {
				if (PlayerPrefs.GetInt("a5_8") != 1) {
					HaveArray[39]++;

				}
			}
		}

		// Recipe checks compare exact positions, with the cone at index 0 and the scoops next. For
		// example, a plate of exactly tags "1" and "15" adds one to slot 16.
		if (DoneArray.Count == 2) {
			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "15") {
				if (PlayerPrefs.GetInt ("a3_1") != 1) {
					HaveArray [16]++;
				}
			}
		}

		if (DoneArray.Count == 3) {
			//Клубника лайм лайм
			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "19" &&  DoneArray [2].tag == "19"    ) {
				if (PlayerPrefs.GetInt ("a3_2") != 1) {
					HaveArray [17]++;
				}
			}

			//белый сахарный киви+м
			if (DoneArray [0].tag == "2" && DoneArray [1].tag == "17" && DoneArray [2].tag == "13" ) {
				if (PlayerPrefs.GetInt ("a3_7") != 1) {
					HaveArray [22]++;
				}
			}

		}

		if (DoneArray.Count == 4) {
			//Клубника лаванда ман трубочка

			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "18" ) {
				// Either tag 3 or tag 6 is accepted in the third position for this recipe.
				if(DoneArray [2].tag == "3" || DoneArray[2].tag == "6") {
				if(DoneArray [3].tag == "8") {
						if (PlayerPrefs.GetInt ("a3_3") != 1) {
							HaveArray [18]++;
						}
					}
				}
			}

			//клуюника шоколадные мм киви
			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "20" && DoneArray [2].tag == "4" && DoneArray [3].tag == "9"       ) {
				if (PlayerPrefs.GetInt ("a3_4") != 1) {
					HaveArray [19]++;
				}
			}

			//клубника шоколадные мм трубочка вишня
			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "20" && DoneArray [2].tag == "16"  && DoneArray [3].tag == "14"   ) {
				if (PlayerPrefs.GetInt ("a3_5") != 1) {
					HaveArray [20]++;
				}
			}

			//клубника лайм шоколадные кремм
			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "17" && DoneArray [2].tag == "4"  && DoneArray [3].tag == "7"    ) {
				if (PlayerPrefs.GetInt ("a3_6") != 1) {
					HaveArray [21]++;
				}
			}


			//клубника шоколадные мм зонтик трубочка
			if (DoneArray [0].tag == "1" && DoneArray [1].tag == "20" && DoneArray [2].tag == "3" && DoneArray [3].tag == "12" ) {
				if (PlayerPrefs.GetInt ("a3_8") != 1) {
					HaveArray [23]++;
				}
			}

		}



	}




	/// <summary>
	/// Ends the stage. In mode 1 it credits the per-stage money tiers ($150, $200) and logs the
	/// result. It then saves achievement counts. Stages that meet their MinimumScore can unlock one
	/// ingredient, and otherwise the star board for the mode is shown.
	/// </summary>
	void ShowEnd() {
		if (mode == 1) {

			if (TotalMoney >= 150) {
				if (PlayerPrefs.GetInt ("a2_7") != 1) {
					HaveArray [14]++;
				}
				if (TotalMoney >= 200) {
					if (PlayerPrefs.GetInt ("a2_8") != 1) {
						HaveArray [15]++;
					}
				}
			}
			Analytics.CustomEvent ("GameOver", 
			                 new Dictionary<string, object>
				{
					{ "MoneyEarned", TotalMoney },
					{ "Stage", stage}
				});
		}
		SyncAchi ();
		// Passing means TotalMoney at or above the threshold. For example, stage 5 needs 60, so
		// $60 passes.
		if (TotalMoney >= MinimumScore [stage - 1]) {
			if (mode == 1) {
				// Only listed stages unlock an ingredient, and only the first time. For example,
				// passing stage 5 sets "ingr16" and shows its board. Replays, and stages with no
				// unlock, fall through to the star board.
				bool unlockedIngr = false;
				if (stage == 1) {
					if (PlayerPrefs.GetInt ("ingr7") != 1) {
						PlayerPrefs.SetInt ("ingr7", 1);
						unlockedIngr = true;
						ShowNew (7);
					}
				} else if (stage == 3) {
					if (PlayerPrefs.GetInt ("ingr2") != 1) {
						PlayerPrefs.SetInt ("ingr2", 1);
						unlockedIngr = true;
						ShowNew (2);
					}
				} else if (stage == 5) {
					if (PlayerPrefs.GetInt ("ingr16") != 1) {
						PlayerPrefs.SetInt ("ingr16", 1);
						unlockedIngr = true;
						ShowNew (16);
					}
				} else if (stage == 7) {
					if (PlayerPrefs.GetInt ("ingr12") != 1) {
						PlayerPrefs.SetInt ("ingr12", 1);
						unlockedIngr = true;
						ShowNew (12);
					}
				} else if (stage == 10) {
					if (PlayerPrefs.GetInt ("ingr6") != 1) {
						PlayerPrefs.SetInt ("ingr6", 1);
						unlockedIngr = true;
						ShowNew (6);
					}
				} else if (stage == 11) {
					if (PlayerPrefs.GetInt ("ingr8") != 1) {
						PlayerPrefs.SetInt ("ingr8", 1);
						unlockedIngr = true;
						ShowNew (8);
					}
				} else if (stage == 13) {
					if (PlayerPrefs.GetInt ("ingr3") != 1) {
						PlayerPrefs.SetInt ("ingr3", 1);
						unlockedIngr = true;
						ShowNew (3);
					}
				} else if (stage == 15) {
					if (PlayerPrefs.GetInt ("ingr17") != 1) {
						PlayerPrefs.SetInt ("ingr17", 1);
						unlockedIngr = true;
						ShowNew (17);
					}
				} else if (stage == 17) {
					if (PlayerPrefs.GetInt ("ingr10") != 1) {
						PlayerPrefs.SetInt ("ingr10", 1);
						unlockedIngr = true;
						ShowNew (10);
					}
				} else if (stage == 20) {
					if (PlayerPrefs.GetInt ("ingr13") != 1) {
						PlayerPrefs.SetInt ("ingr13", 1);
						unlockedIngr = true;
						ShowNew (13);
					}
				} else if (stage == 21) {
					if (PlayerPrefs.GetInt ("ingr9") != 1) {
						PlayerPrefs.SetInt ("ingr9", 1);
						unlockedIngr = true;
						ShowNew (9);
					}
				} else if (stage == 23) {
					if (PlayerPrefs.GetInt ("ingr5") != 1) {
						PlayerPrefs.SetInt ("ingr5", 1);
						unlockedIngr = true;
						ShowNew (5);
					}
				} else if (stage == 25) {
					if (PlayerPrefs.GetInt ("ingr19") != 1) {
						PlayerPrefs.SetInt ("ingr19", 1);
						unlockedIngr = true;
						ShowNew (19);
					}
				} else if (stage == 27) {
					if (PlayerPrefs.GetInt ("ingr14") != 1) {
						PlayerPrefs.SetInt ("ingr14", 1);
						unlockedIngr = true;
						ShowNew (14);
					}
				} else if (stage == 30) {
					if (PlayerPrefs.GetInt ("ingr20") != 1) {
						PlayerPrefs.SetInt ("ingr20", 1);
						unlockedIngr = true;
						ShowNew (20);
					}
				}
				Debug.Log("dd" + unlockedIngr);

				// When a new ingredient was unlocked, only its board is opened here, not the star
				// board.
				if (unlockedIngr == false) {
					Debug.Log("SOSI");
					ShowStarBoard();

				}
			} else {
				Debug.Log("POkazal mode = 2");
				ShowStarBoard();
			}
		} else {
			Debug.Log("POkazal proep");
			ShowStarBoard();
		}
	}

	/// <summary>
	/// Scans all 6 groups. Within a group it takes the first unearned tier whose count meets its
	/// target and leaves that group with break, while the outer loop continues. If several groups
	/// qualify in one call, each ShowAchi overwrites the window's group and number, so the last one
	/// is what the window holds.
	/// </summary>
	void CheckAchi() {
		for (var i = 1; i <= 6; i++) { //кол-во групп		
			for(var j = 1; j <= 8; j++) { //кол-во ачивок в группе
				if (PlayerPrefs.GetInt("a" + i + "_" + j) != 1) { //если данная ачивка не взята
					var hav = HaveArray[(j - 1)+ (i - 1)*8]; //сколько
					var need = NeedArray[(j - 1)+ (i - 1)*8]; //сколько нужно
					if(hav >= need) {
						ShowAchi(i, j);
						break;
					}
				}
			}
		}
	}

	void ShowRate() {
		RateBoard.SetActive (true);
	}

	/// <summary>
	/// Pauses the game and passes the achievement through AchiWindowScript statics, which must be
	/// set before the window is activated.
	/// </summary>
	void ShowAchi(int i, int j) {
		Analytics.CustomEvent ("Achi", new Dictionary<string, object> { { "Achi_Showed", "a" + i + "_" + j } });

		paused = true;
		AchiWindowScript.group = i;
		AchiWindowScript.number = j;
		AchiWindow.SetActive(true);
	}

	void ShowStarBoard() {
		if (mode == 1)
			StarBoard1.SetActive (true);
		else
			StarBoard2.SetActive (true);
	}

	/// <summary>
	/// The ingredient number is handed over through a static before the board is shown.
	/// </summary>
	void ShowNew(int ind) {
		NewIngrScript.NewIngr = ind;
		NewIngrBoard.SetActive (true);
	}

	void PauseGame() {
		paused = true;
	}

	/// <summary>
	/// Follows the rate board. It runs the same goal animation and 2-second delayed StartTimer as
	/// the normal mode 1 start.
	/// </summary>
	void StartAfterRate() {
		LevelGoal.SendMessage("MoveGoal");
		Invoke("StartTimer", 2f);
	}

	void Update () {
		// The Escape check runs only on Android, where it acts as the back button. It closes the
		// banner and saves the counts before returning to the main scene, because the counts live
		// in HaveArray.
		if (Application.platform == RuntimePlatform.Android)
		if (Input.GetKeyDown(KeyCode.Escape)) {
			adsController.CloseBanner();
			SyncAchi();
				Application.LoadLevel("MainScene");
		}

		// The first frame hides the loading screen and starts the stage. Mode 1 stage 5 opens the
		// rate board until "rate" is 1, other mode 1 stages animate the goal and start after 2
		// seconds, and other modes start immediately.
		if (!hided) {
			LoadingScreen.hide();
			hided = true;
			if (mode == 1) {
				if (stage == 5 && PlayerPrefs.GetInt ("rate") != 1) {
					ShowRate ();
				} else {
					LevelGoal.SendMessage ("MoveGoal");
					Invoke ("StartTimer", 2f);
				}
			} else {
				StartTimer ();
			}
		}

		// Mode 3 has no time limit. In the other modes, the first frame with LevelTime ≤ 0 pauses
		// the game and ends the stage once.
		if (mode != 3) {
			if (LevelTime <= 0 && !end) {
				paused = true;
				end = true;
				ShowEnd();
			}
		}


	}
}
