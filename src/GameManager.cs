using UnityEngine;

/// <summary>
/// Counts the level timer down, keeps SceneManager.TotalCash at 30 per kill and shows the
/// level-passed or level-failed panel once the level is over.
/// </summary>
public class GameManager : MonoBehaviour {

	public float Timer;
	public GameObject LevelPassedPanel,LevelFailedPanel;
	public static int EnemyKillCount,MissionCompleteCount;
	public static bool GameOver,LevelPassedPanlOn,ActionButton,oncetext;

	void Start () 
	{
		// Statics keep their values across scene loads; Timer is set by SceneManager.
		EnemyKillCount=MissionCompleteCount=0;
		GameOver=LevelPassedPanlOn=ActionButton=false;
		oncetext=true;
	}
	void Update () 
	{
		// Every kill, burnt tree included, is worth 30; the level targets are multiples of it.
		SceneManager.TotalCash=EnemyKillCount*30;
		if(GameOver)
		{
			if(MissionCompleteCount==100 && !LevelPassedPanlOn)
			{
				LevelPassedPanel.SetActive(true);
				LevelPassedPanlOn=true;
			}
			return;
		}
		Timer-=Time.deltaTime;
		if(Timer<=0)
		{
			Timer=0;
			GameOver=true;
			LevelFailedPanel.SetActive(true);
		}
	}
}
