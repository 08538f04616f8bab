/*
 * Runs one match: Start spawns planes by game mode, and Update, between loading end and game over,
 * adds play time and applies the mode's end rule: a level ends on a full kill or the player's
 * death, survival on death or after the last wave, and team and free-for-all on a countdown.
 * gameend sets gameover and opens the result screen, and check_star grades each level task.
 */
using UnityEngine;
//一局游戏：按模式放出飞机，计时，按规则结束，算关卡的星级任务
public class TasksController : MonoInstance<TasksController>
{
	//挑战模式的倒计时（秒）
	public class ModeTime
	{
		public float TimeCal = 300f;
	}

	public GameLevel curgamelevel;
	public LevelStar[] StarList;
	//本局已玩秒数
	public float alltime;
	public int curwave;
	public ModeTime freeforall = new ModeTime();
	public ModeTime teamdeathmatch = new ModeTime();
	public ModeTime survivalchallenge = new ModeTime();
	//关卡敌人全灭
	bool levelwin;

	protected override void Awake()
	{
		base.Awake();
		GlobalInf.isInternalInjury = GlobalInf.gamemode == GlobalInf.GameMode.ffa;
	}

	void Start()
	{
		DataController data = DataController.instance;
		int mode = GlobalInf.challenge_mode;
		switch (GlobalInf.gamemode)
		{
		case GlobalInf.GameMode.level:
			curgamelevel = data.levels[GlobalInf.CurrentLevel];
			StarList = curgamelevel.tasks;
			AIPool.instance.spawnplanes(curgamelevel.enemyplanes);
			AIPool.instance.spawnbuildings(curgamelevel.enemybuildings);
			FriendPool.instance.spawnplanes(curgamelevel.friendplanes);
			break;
		case GlobalInf.GameMode.survival:
			// Only wave 0 is spawned here; Update spawns the rest.
			AIPool.instance.spawnplanes(data.surdata[mode].planelist[0]);
			break;
		case GlobalInf.GameMode.team:
			AIPool.instance.spawnplanes(data.tdmdata[mode].enemyplanes);
			FriendPool.instance.spawnplanes(data.tdmdata[mode].friendplanes);
			break;
		case GlobalInf.GameMode.ffa:
			AIPool.instance.spawnplanes(data.ffadata[mode].enemyplanes);
			break;
		}
	}

	void Update()
	{
		if (!GlobalInf.loading_over || GlobalInf.gameover)
			return;

		alltime += Time.deltaTime;
		switch (GlobalInf.gamemode)
		{
		case GlobalInf.GameMode.level:
			// Checked before death, so clearing the last enemy in the frame the player dies still
			// counts as a win; levelwin is set before gameend shows the result.
			if (AIPool.instance.alivenum() == 0)
			{
				levelwin = true;
				gameend();
			}
			else if (plane_smothfollow.instance.isdie)
			{
				gameend();
			}
			break;
		case GlobalInf.GameMode.survival:
			// This countdown runs down but ends nothing; survival ends on death or after the last
			// wave.
			survivalchallenge.TimeCal -= Time.deltaTime;
			if (plane_smothfollow.instance.isdie)
			{
				gameend();
			}
			else if (AIPool.instance.alivenum() == 0)
			{
				// The reward lists have one entry a wave, so clearing the last wave ends the game.
				int[] waves = DataController.instance.surdata[GlobalInf.challenge_mode].planelist;
				// With three waves: curwave 0 goes to 1, 1 goes to 2, and clearing wave 2 ends the
				// game.
				if (curwave + 1 < waves.Length)
				{
					curwave++;
					AIPool.instance.spawnplanes(waves[curwave]);
				}
				else
				{
					gameend();
				}
			}
			break;
		case GlobalInf.GameMode.team:
			countdown(teamdeathmatch);
			break;
		case GlobalInf.GameMode.ffa:
			countdown(freeforall);
			break;
		}
	}

	void countdown(ModeTime modetime)
	{
		modetime.TimeCal -= Time.deltaTime;
		if (modetime.TimeCal <= 0)
		{
			modetime.TimeCal = 0;
			gameend();
		}
	}

	void gameend()
	{
		// Set first, so Update and the player's hurt both stop from here on.
		GlobalInf.gameover = true;
		GameUIController.instance.enable_result(levelwin);
	}

	//每个任务是否完成
	public bool[] check_star()
	{
		bool[] flags = new bool[StarList.Length];
		int enemyleft = AIPool.instance.alivenum();
		// Level planes do not take off again, so one never shot down is still flying.
		int planeleft = 0;
		foreach (planefightinfo info in AIPool.instance.GetFightInfo())
		{
			if (info.selfinfo.diednum == 0)
				planeleft++;
		}
		plane_smothfollow player = plane_smothfollow.instance;
		for (int i = 0; i < StarList.Length; i++)
		{
			LevelStar task = StarList[i];
			switch (task.type)
			{
			case TaskType.left:
				// Integer percent test: with sontype 50 and maxhp 200 it passes at curhp 100,
				// since 10000 >= 10000.
				flags[i] = player.curhp * 100 >= task.sontype * player.maxhp;
				break;
			// Buildings left are taken as alive enemies minus planes never shot down.
			case TaskType.destroy:
				//1 战斗机 2 建筑 其他 全部
				if (task.sontype == 1)
					flags[i] = planeleft == 0;
				else if (task.sontype == 2)
					flags[i] = enemyleft - planeleft == 0;
				else
					flags[i] = enemyleft == 0;
				break;
			case TaskType.protect:
				// Passes only if as many friends are alive as the level spawned.
				flags[i] = FriendPool.instance.alivenum() >= curgamelevel.friendplanes;
				break;
			case TaskType.time:
				// sontype is a limit in seconds: 120 passes if the level took 120 s or less.
				flags[i] = alltime <= task.sontype;
				break;
			default:
				//depletion, latent, speed：完成关卡
				flags[i] = levelwin;
				break;
			}
		}
		return flags;
	}

	public int GetTasknum()
	{
		int num = 0;
		foreach (bool flag in check_star())
		{
			if (flag)
				num++;
		}
		return num;
	}
}
