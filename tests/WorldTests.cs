/*
 * Tests the game scene's world in two ways: through typed example commands such as load, play,
 * wait and touch, or by building scene 9 directly and stepping frames with PlayerLoop. Each test
 * starts from TestWorld.Reset with random seed 3 and fixed player attributes, so the asserted
 * positions, timings and counts repeat from run to run. World holds the player's plane still,
 * Enemy places one airborne enemy, and Live reads the pooled objects that are currently in use.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene's world: enemy planes and buildings, shots, the player's plane, its cameras and gauges.
public class WorldTests
{
	/// <summary>
	/// Expression-bodied, so each read fetches the instance made by the latest load rather than one
	/// cached earlier.
	/// </summary>
	static plane_smothfollow Player => plane_smothfollow.instance;
	static Transform PlayerRoot => PlaneMoveController.instance.transform;

	/// <summary>
	/// The attributes are set after Reset because Reset replaces GlobalInf.CurPlayerAtt with a new
	/// Attribute, which would discard earlier values.
	/// </summary>
	static void Start()
	{
		TestWorld.Reset();
		Random.InitState(3);
		GlobalInf.CurPlayerAtt.curhealatt = 300;
		GlobalInf.CurPlayerAtt.maxspeed = 160;
		GlobalInf.CurPlayerAtt.curweapon.machgun = 6;
	}

	// Only the world, as WorldScene builds it; the player's plane holds still.
	static void World()
	{
		Start();
		// Scene 9 must be registered before Load(9) so that the load builds it, and the speed can
		// only be zeroed once the load has created the plane.
		PlayerLoop.RegisterScene(9, WorldScene.Build);
		TestWorld.Load(9);
		PlaneMoveController.instance.speed = 0;
	}

	// One airborne enemy at `pos`, facing `dir`.
	static AI_plane Enemy(Vector3 pos, Vector3 dir)
	{
		// spawnplanes adds to the end of the list, so Last() is the plane just spawned; clearing
		// istakeoff skips the takeoff, and one frame lets it act on its new pose.
		AIPool.instance.spawnplanes(1);
		AI_plane p = AIPool.instance.planes.Last();
		p.istakeoff = false;
		p.transform.position = pos;
		p.transform.forward = dir;
		PlayerLoop.Frame();
		return p;
	}

	/// <summary>
	/// GetComponentsInChildren skips inactive children by default, so only pooled objects in use
	/// are returned.
	/// </summary>
	static T[] Live<T>(MonoBehaviour pool) where T : Component => pool.GetComponentsInChildren<T>();

	[Fact]
	public void EnemyPlanesTakeOffFightAndHitThePlayer()
	{
		Start();
		TestWorld.Do("load 0");
		TestWorld.Do("play level 1");
		TestWorld.Do("wait 4");
		TestWorld.Do("touch began 100 240");
		TestWorld.Do("touch moved 150 240");
		// States are gathered over thirty one-second waits, because a single snapshot would catch
		// only one state.
		var seen = new System.Collections.Generic.HashSet<AIPLANESTATE>();
		for (int i = 0; i < 30; i++)
		{
			TestWorld.Do("wait 1");
			foreach (AI_plane p in AIPool.instance.planes)
				seen.Add(p.CurAIState);
		}
		Assert.Equal(2, AIPool.instance.planes.Count);
		Assert.Contains(AIPLANESTATE.fight, seen);
		Assert.Contains(AIPLANESTATE.avoid, seen);
		Assert.True(Player.curhp < Player.maxhp);
	}

	[Fact]
	public void BuildingArmsItsWeaponAndSinksWhenDestroyedAndTheFirstGameGuides()
	{
		Start();
		TestWorld.Do("load 0");
		TestWorld.Do("play level 0");
		TestWorld.Do("wait 0.1");
		// By 0.1 seconds into level 0, gamefirst must already be set.
		Assert.True(GlobalInf.gamefirst);
		BuildingAIController b = AIPool.instance.buildings.Single();
		TestWorld.Do("wait 6");
		Assert.Same(Player.plane_body, b.weapon.fighttarget);
		Assert.All(AIPool.instance.planes, p => Assert.Equal(AIPLANESTATE.guide, p.CurAIState));
		b.hurt(10000, -1);
		// The height is read right after the hit, so the 30-unit drop below is what the building
		// sinks over the next 2 seconds.
		float y = b.transform.position.y;
		TestWorld.Do("wait 2");
		Assert.True(b.isdie);
		Assert.True(b.transform.position.y < y - 30);
	}

	[Fact]
	public void CockpitSwaysByStickNeedlesFollowDeathCameraReturns()
	{
		Start();
		TestWorld.Do("load 0");
		TestWorld.Do("play ffa 0");
		TestWorld.Do("wait 4");
		TestWorld.Do("touch began 100 240");
		// An 80-pixel vertical drag; after 2 seconds the rig is pitched to 352 degrees, that is 8
		// degrees the other way.
		TestWorld.Do("touch moved 100 320");
		TestWorld.Do("wait 2");
		CamMove rig = Program.Find("camrig").GetComponent<CamMove>();
		Assert.Equal(352f, rig.transform.localEulerAngles.x, 0);
		Assert.Equal(40f, Program.Find("speedgauge/needle").transform.localEulerAngles.z, 1);
		Assert.True(Program.Find("speedgauge/tick4").GetComponent<UISprite>().enabled);
		Assert.False(Program.Find("speedgauge/tick3").GetComponent<UISprite>().enabled);
		TestWorld.Do("touch ended 100 320");
		Player.hurt(1000, 0);
		// Within 1.5 seconds of death, the aim is gone and the camera is within 60 units of a
		// point 30 above the wreck.
		TestWorld.Do("wait 1.5");
		Assert.True(rig.isdied);
		Assert.Null(Program.Find("playeraim"));
		Assert.True(Vector3.Distance(rig.camtra.position, Player.plane_body.position + Vector3.up * 30) < 60);
		// In free-for-all play, 3 more seconds bring the player back at full health with the
		// camera at its cockpit offset.
		TestWorld.Do("wait 3");
		Assert.False(Player.isdie);
		Assert.Equal(Player.maxhp, Player.curhp);
		Assert.True(Vector3.Distance(new Vector3(0, 6, -25), rig.camtra.localPosition) < 0.01f);
		Assert.NotNull(Program.Find("playeraim"));
	}

	[Fact]
	public void EnemyGoesFromFlytoToFightToAvoid()
	{
		World();
		// Only the enemy's z changes between frames: 600 gives flyto, 100 gives fight and -500
		// gives avoid.
		AI_plane p = Enemy(new Vector3(0, 1000, 600), Vector3.back);
		PlayerLoop.Frame();
		Assert.Equal(AIPLANESTATE.flyto, p.CurAIState);
		p.transform.position = new Vector3(0, 1000, 100);
		PlayerLoop.Frame();
		Assert.Equal(AIPLANESTATE.fight, p.CurAIState);
		p.transform.position = new Vector3(0, 1000, -500);
		PlayerLoop.Frame();
		Assert.Equal(AIPLANESTATE.avoid, p.CurAIState);
	}

	[Fact]
	public void GunsAlternateOneRoundAPassAndOneMissileOnlyFromBehind()
	{
		World();
		AI_plane front = Enemy(new Vector3(0, 1000, -100), Vector3.back);
		// The state is forced to fight so that it fires at once.
		front.CurAIState = AIPLANESTATE.fight;
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		bulletmove first = Live<bulletmove>(NPCbulletpool.instance).Single();
		Assert.Equal(Player.machinespeed, first.movespeed);
		Assert.True(front.transform.InverseTransformPoint(first.transform.position).x > 0);
		Assert.Empty(Live<missilemove>(NPCmissilepool.instance));
		// Turning away for one frame and back starts a new pass, whose round comes from the
		// opposite side: local x below zero instead of above.
		front.transform.forward = Vector3.right;
		PlayerLoop.Frame();
		front.transform.forward = Vector3.back;
		PlayerLoop.Frame();
		bulletmove second = Live<bulletmove>(NPCbulletpool.instance).Single(b => b != first);
		Assert.True(front.transform.InverseTransformPoint(second.transform.position).x < 0);

		// From 1100 behind, facing the same way as the player, ten frames are enough for exactly
		// one missile aimed at the player's body.
		front.transform.position = new Vector3(0, 1000, -1100);
		front.transform.forward = Vector3.forward;
		for (int i = 0; i < 10; i++)
			PlayerLoop.Frame();
		missilemove m = Live<missilemove>(NPCmissilepool.instance).Single();
		Assert.Same(Player.plane_body, m.targetTra);
	}

	[Fact]
	public void EnemyAvoidsLeavingTheBattleArea()
	{
		World();
		// The player is 2000 out on x, so chasing him would carry the enemy, which starts at 1400,
		// outside the area the target is checked against: within 1200 on x and 450 to 2000 in
		// height.
		PlayerRoot.position = new Vector3(2000, 1000, 0);
		AI_plane p = Enemy(new Vector3(1400, 1000, 0), Vector3.right);
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		Assert.Equal(AIPLANESTATE.avoid, p.CurAIState);
		Assert.True(Mathf.Abs(p.curTargetPos.x) <= 1200);
		Assert.InRange(p.curTargetPos.y, 450, 2000);
	}

	[Fact]
	public void FlareDrawsOffTheMissilesHomingOnThePlane()
	{
		World();
		AI_plane p = Enemy(new Vector3(0, 1000, 600), Vector3.forward);
		missilemove m = NPCmissilepool.instance.GetMissile();
		m.transform.position = p.transform.position + Vector3.back * 200;
		m.targetAI = p;
		m.targetTra = p.transform;
		m.shot(500, 0, -1, 100);
		Assert.True(p.ismissileaim);
		Assert.Contains(m, p.curaimmissilelist);
		// The flare must at once clear the missile's lock and the plane's list of missiles aimed
		// at it; the full health after 3 seconds shows the missile never hit.
		p.youdaodanfire();
		Assert.False(m.ishaveaim);
		Assert.Null(m.targetAI);
		Assert.Empty(p.curaimmissilelist);
		PlayerLoop.Run(3);
		Assert.Equal(p.health_con.maxhp, p.health_con.curhp);
	}

	[Fact]
	public void BuildingRetargetsEveryTwoSecondsWithinTwiceFightDistance()
	{
		World();
		AIPool.instance.spawnbuildings(1);
		BuildingAIController b = AIPool.instance.buildings[0];
		PlayerRoot.position = b.transform.position + Vector3.up * 1500;
		// Retargeting happens on a 2-second tick: nothing at 1.9 seconds, the player at 2.1. At
		// 1700 the old target is kept until the next tick, at about 4.1 seconds.
		PlayerLoop.Run(1.9f);
		Assert.Null(b.weapon.fighttarget);
		PlayerLoop.Run(0.2f);
		Assert.Same(Player.plane_body, b.weapon.fighttarget);
		PlayerRoot.position = b.transform.position + Vector3.up * 1700;
		PlayerLoop.Run(1.8f);
		Assert.NotNull(b.weapon.fighttarget);
		PlayerLoop.Run(0.2f);
		Assert.Null(b.weapon.fighttarget);
	}

	[Fact]
	public void KillsAndDeathsCountForShooterAndVictim()
	{
		World();
		AI_plane ahead = Enemy(new Vector3(0, 1000, -300), Vector3.forward);
		Enemy(new Vector3(0, 1000, -1300), Vector3.forward);
		ahead.health_con.curhp = 5;
		Player.curhp = 1;
		// A stationary touch held at (600, 240) for 0.6 seconds kills the enemy ahead, which has 5
		// health.
		Input.SetTouches(new Touch { phase = TouchPhase.Stationary, position = new Vector2(600, 240) });
		PlayerLoop.Run(0.6f);
		Assert.True(ahead.isdie);
		Assert.False(Player.isdie);
		PlayerLoop.Run(5);
		Assert.True(Player.isdie);
		Assert.Equal(1, Player.fightinfo.killnum_plane);
		Assert.Equal(1, Player.fightinfo.diednum);
		var infos = AIPool.instance.GetFightInfo();
		// The list order follows spawning: the enemy ahead died once and killed nothing, and the
		// one behind killed the player.
		Assert.Equal(new[] { 0, 1 }, infos.Select(i => i.selfinfo.killnum_plane));
		Assert.Equal(new[] { 1, 0 }, infos.Select(i => i.selfinfo.diednum));
	}

	[Fact]
	public void DestroyedEnemyDivesSpinsAndExplodesAtFourSeconds()
	{
		World();
		AI_plane p = Enemy(new Vector3(0, 1000, 600), Vector3.forward);
		p.hurt(10000, -1);
		// At 3.9 seconds the plane is pitched down and rolled but has not yet exploded; by 4.1
		// seconds one explosion exists, and 2 seconds later the plane is inactive.
		PlayerLoop.Run(3.9f);
		Assert.True(p.transform.eulerAngles.x > 10);
		Assert.NotEqual(0f, p.bodyself.localEulerAngles.z);
		Assert.Empty(Live<Effectobj>(EffectPool.instance));
		PlayerLoop.Run(0.2f);
		Assert.Equal(EFFECTTYPE.explosion, Live<Effectobj>(EffectPool.instance).Single().type);
		PlayerLoop.Run(2);
		Assert.False(p.gameObject.active);
		Assert.Equal(1, AIPool.instance.GetFightInfo()[0].selfinfo.diednum);
	}

	[Fact]
	public void InALevelThePlayerStaysDeadAndTheCameraCirclesTheWreck()
	{
		World();
		CamMove rig = Program.Find("camrig").GetComponent<CamMove>();
		// When the player dies in level mode, the speed must stay at zero and the camera must
		// travel more than 30 units between 1.4 and 3.4 seconds.
		Player.hurt(1000, AIPool.buildingbase);
		Assert.Equal(0, PlaneMoveController.instance.speed);
		PlayerLoop.Run(1.4f);
		Vector3 at = rig.camtra.position;
		PlayerLoop.Run(2);
		Assert.True(Vector3.Distance(at, rig.camtra.position) > 30);
		PlayerLoop.Run(3);
		Assert.True(Player.isdie);
		Assert.True(rig.isdied);
	}

	[Fact]
	public void HeightNeedleShowsTicksWithin30DegreesAndIgnoresNegativeValues()
	{
		World();
		TickMove needle = UIController.instance.heighttick;
		// A value of 1600 turns the needle to 320 degrees and lights ticks 2 to 6 of the nine; the
		// -5 afterwards must leave the needle where it was.
		needle.scrollmove(1600);
		Assert.Equal(320f, needle.transform.localEulerAngles.z, 1);
		Assert.Equal(new[] { 2, 3, 4, 5, 6 }, Enumerable.Range(0, 9).Where(i => needle.ticks[i].enabled));
		needle.scrollmove(-5);
		Assert.Equal(320f, needle.transform.localEulerAngles.z, 1);
	}
}
