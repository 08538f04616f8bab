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

	// What the menu's start screen sets before a game: the mode, the level or difficulty, the first game's guide,
	// the player's plane, then the game scene through MidLoading. It starts from the menu.
	public static void Play(GlobalInf.GameMode mode, int index)
	{
		GlobalInf.gamemode = mode;
		if (mode == GlobalInf.GameMode.level)
			GlobalInf.CurrentLevel = index;
		else
			GlobalInf.chanllenge_mode = index;
		MenuPlayerprefs prefs = MenuPlayerprefs.instance;
		GlobalInf.gamefirst = mode == GlobalInf.GameMode.level && index == 0 && prefs.getlevel_first(0) == 1;
		if (GlobalInf.gamefirst)
			prefs.SetLevel_first(0);
		GlobalInf.gameover = false;
		GlobalInf.CurPlayerAtt.planeindex = prefs.StartPlane;
		MenuDataController.instance.SetGlobalWeapon(prefs.StartPlane);
		Application.LoadLevel(1);
		MidLoading.loadlevel = 2;
	}
}
