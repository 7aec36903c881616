/*
 * Activates the scene object for the mode held in the static GameModePicker.GameMode: the tutorial
 * object for Tutorial, otherwise the first gameModes entry whose Mode matches. Start applies the
 * mode at load, and Update reapplies it whenever the static value changes, deactivating every mode
 * object first.
 */
using DesertWars;
using UnityEngine;

public class GameModePicker : MonoBehaviour
{
   public static GameModePicker instance;
	public static GameMode GameMode = GameMode.TeamDeathmatch;
	GameMode currentGameMode;

	[SerializeField]
	GameModeBase[] gameModes;
	[SerializeField]
	TutorialGameMode tutorialGameMode;

	/// <summary>
	/// True once a picker instance exists and has applied the current GameMode; instance is set
	/// only in Start, and only when a matching non-tutorial object was found.
	/// </summary>
	public static bool IsGameModeSwitched
	{
		get
		{
			return instance != null && instance.currentGameMode == GameMode;
		}
	}

	private void Start() 
	{
      currentGameMode = GameMode;
		if (GameMode == GameMode.Tutorial)
		{
			tutorialGameMode.gameObject.SetActive(true);
		}
		else
		{
         var gameModeObj = GameModeObject;
         if (gameModeObj != null)
         {
            instance = this;
            gameModeObj.gameObject.SetActive(true);
         }
      }
	}

   private void OnDestroy()
   {
      instance = null;
   }

   public GameModeBase GameModeObject
	{
		get
		{
			for (int i = 0; i < gameModes.Length; i++)
			{
				if (gameModes[i].Mode == GameMode)
				{
					return gameModes[i];
				}
			}

			Debug.LogError("Missing " + GameMode.ToString() + " object in scene");
			return null;
		}
	}

	private void Update()
	{
		if (GameMode != currentGameMode)
		{
			foreach (var gameMode in gameModes)
			{
				gameMode.gameObject.SetActive(false);
			}
			tutorialGameMode.gameObject.SetActive(false);
			
			currentGameMode = GameMode;

			if (GameMode == GameMode.Tutorial)
			{
				tutorialGameMode.gameObject.SetActive(true);
			}
			else
			{
				var gameModeObj = GameModeObject;
				if (gameModeObj != null)
				{
					gameModeObj.gameObject.SetActive(true);
				}
			}
		}
	}
}
