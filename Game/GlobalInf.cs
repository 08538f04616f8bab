/*
 * Static settings passed between the menu and game scenes; they survive scene loads because they
 * are static fields, not components. The menu sets gamemode, CurrentLevel, challenge_mode and
 * gamefirst before loading the game. The game reads these, together with the battlefield centre
 * and range that place the AI.
 */
using UnityEngine;
//两个场景共用的全局信息
public class GlobalInf
{
	public enum CtrlType
	{
		joystick,
		gravity
	}

	public enum QualityKind
	{
		Low,
		Middle,
		High
	}

	//游戏场景玩的模式，在 MidLoading 载入游戏场景之前设置
	public enum GameMode
	{
		level,
		survival,
		team,
		ffa
	}

	public static GameMode gamemode = GameMode.level;
	//主菜单引导中，返回键无效
	public static bool menuuifirst = false;
	//当前玩家飞机属性，离开主菜单时由 MenuDataController.SetGlobalWeapon 填写
	public static Attribute CurPlayerAtt = new Attribute();
	//屏幕与UI的比例
	public static float ratioReltoUI = 1f;
	public static float screenRatioWidth = 800f;
	public static string[] tips = new string[]
	{
		"Drag the joystick to steer, the plane always flies forward.",
		"Upgrade your weapons in the hangar to beat stronger enemies.",
		"Drop a missile lure when an enemy missile locks on you.",
		"Collect pieces to unlock new fighters."
	};
	public static bool loading_over = false;
	//第一次玩游戏（引导关）
	public static bool gamefirst = false;
	public static bool gameover = false;
	public static CtrlType PlaneCtrlType = CtrlType.joystick;
	public static int CurrentLevel = 0;
	public static int challenge_mode = 0;
	public static QualityKind CurrentQuality = QualityKind.Middle;
	public static string[] ai_names = new string[]
	{
		"Viper", "Falcon", "Cobra", "Raven", "Ghost", "Hunter", "Blade", "Storm", "Shadow", "Talon"
	};
	public static string[] fri_names = new string[]
	{
		"Eagle", "Hawk", "Lynx", "Comet", "Arrow"
	};
	//战场中心和AI飞行范围
	public static Vector3 centerpoint = new Vector3(0,1000,0);
	/// <summary>
	/// AIPool launches planes at 0.8 of this radius (1200) and places buildings at half of it
	/// (750).
	/// </summary>
	public static float flyrange_AI = 1500f;
	//true：自由混战，敌机之间也互相攻击
	public static bool isInternalInjury = false;
}
