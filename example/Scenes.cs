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
}
