using UnityEngine;

// The scenes the host loads by index: 0 menu, 1 the loading step (MidLoading), 2 the game.
public static class Scenes
{
	public static void Register()
	{
		PlayerLoop.RegisterScene(0, MenuScene.Build);
		PlayerLoop.RegisterScene(1, () => Kit.Add<MidLoading>("MidLoading"));
		PlayerLoop.RegisterScene(2, GameScene.Build);
	}

	// What the menu's start screen sets before a game: the mode, the level or difficulty, the player's plane,
	// then the game scene through MidLoading.
	public static void Play(GlobalInf.GameMode mode, int index)
	{
		GlobalInf.gamemode = mode;
		if (mode == GlobalInf.GameMode.level)
			GlobalInf.CurrentLevel = index;
		else
			GlobalInf.chanllenge_mode = index;
		GlobalInf.isInternalInjury = mode == GlobalInf.GameMode.ffa;
		GlobalInf.gamefirst = mode == GlobalInf.GameMode.level && index == 0 && PlayerPrefs.GetInt("levelfirst_start0", 1) == 1;
		GlobalInf.gameover = false;
		GlobalInf.loading_over = false;
		if (MenuDataController.instance != null && MenuPlayerprefs.instance != null)
		{
			GlobalInf.CurPlayerAtt.planeindex = MenuPlayerprefs.instance.StartPlane;
			MenuDataController.instance.SetGlobalWeapon(MenuPlayerprefs.instance.StartPlane);
		}
		Application.LoadLevel(1);
		MidLoading.loadlevel = 2;
	}
}
