using UnityEngine;

/// <summary>
/// The main menu: a level button stores the chosen level and loads the gameplay scene.
/// </summary>
public class MainMenuGui : MonoBehaviour {

	public static int LevelNo;

	public void LevelButtonFnc(int Level)
	{
		LevelNo=Level;
		Application.LoadLevel("GamePlay");
	}
}
