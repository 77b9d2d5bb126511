/*
 * Fills in the stage number and its goal score in Russian or English, taking the goal from
 * GameScene.MinimumScore at the saved level minus one. Once MoveGoal sets the flag, the panel
 * slides toward local (0, 104, 0) at 350 units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGoalScript : MonoBehaviour {
	
	RectTransform myTransform;
	private float speed;
	[SerializeField] private Text LevText;
	[SerializeField] private Text GoalText;
	private bool move;

	private void Start () {
		myTransform = GetComponent<RectTransform>();

		speed = 350;

		if(Application.systemLanguage == SystemLanguage.Russian)
		{
			LevText.text = "Уровень "+PlayerPrefs.GetInt("level");
			GoalText.text = "Цель "+GameScene.MinimumScore[PlayerPrefs.GetInt("level")-1];
		}
		else
		{
			LevText.text = "Stage "+PlayerPrefs.GetInt("level");
			GoalText.text = "Goal "+GameScene.MinimumScore[PlayerPrefs.GetInt("level")-1];
		}
	}

	private void MoveGoal()
	{
		move = true;
	}

	private void Update () {
		if(move)
		{
			float step = speed * Time.deltaTime;
			myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, new Vector3(0, 104, 0), step);
			// Movement stops once y is at or below 104; a panel that starts lower stops after its
			// first step.
			if(myTransform.localPosition.y<=104)
			{
				move = false;
			}
		}
	}
}
