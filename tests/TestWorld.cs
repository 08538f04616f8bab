using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh world for each test: no objects, an empty save folder, the game's statics as at start, the example's scenes.
public static class TestWorld
{
	public static void Reset()
	{
		PlayerLoop.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		PlayerPrefs.DeleteAll();
		GlobalInf.gamemode = GlobalInf.GameMode.level;
		GlobalInf.menuuifirst = false;
		GlobalInf.CurPlayerAtt = new Attribute();
		GlobalInf.loading_over = false;
		GlobalInf.gamefirst = false;
		GlobalInf.gameover = false;
		GlobalInf.CurrentLevel = 0;
		GlobalInf.challenge_mode = 0;
		GlobalInf.isInternalInjury = false;
		GlobalInf.PlaneCtrlType = GlobalInf.CtrlType.joystick;
		GlobalInf.CurrentQuality = GlobalInf.QualityKind.Middle;
		MidLoading.loadlevel = 0;
		MenuUIController.beginshow = BeginShow.main;
		MainUI.caltime = 0;
		Scenes.Register();
	}

	// Loads a scene as the host does and runs its first frame.
	public static void Load(int level)
	{
		Application.LoadLevel(level);
		PlayerLoop.Frame();
	}

	// Runs one example command, as typed.
	public static string Do(string command)
	{
		return Program.Run(command);
	}
}
