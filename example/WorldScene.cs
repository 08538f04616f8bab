using UnityEngine;

// The game scene's world: the player's plane with its cameras, the flight HUD, the pools and the templates they spawn from.
public static class WorldScene
{
	public static void Build()
	{
		// The player's plane starts south of the battle centre, heading north at it.
		GameObject player = Kit.Obj("player");
		GameObject body = Kit.Obj("body", player);
		PlaneMoveController move = player.AddComponent<PlaneMoveController>();
		move.body = body.transform;
		move.speed = 160;
		player.AddComponent<groundtrigger>();

		// The chase camera sits behind and above on a rig that sways with the stick.
		CamMove rig = Kit.Add<CamMove>("camrig", player);
		GameObject cam = Kit.Obj("maincamera", rig.gameObject);
		cam.transform.localPosition = new Vector3(0, 6, -25);
		rig.body = body.transform;
		rig.camtra = cam.transform;
		rig.angleX = 8;
		rig.angleY = 12;
		rig.rotate_xdiss = 3;
		CarCamera follow = cam.AddComponent<CarCamera>();
		follow.target = body.transform;
		CameraChange change = rig.gameObject.AddComponent<CameraChange>();
		change.cam = rig.transform;
		change.camC = follow;

		plane_smothfollow self = player.AddComponent<plane_smothfollow>();
		self.plane_body = body.transform;
		self.mainCam = cam.transform;
		self.machinespeed = 800;
		// Placed once its children are on, so they keep their local places.
		player.transform.position = GlobalInf.centerpoint + new Vector3(0, 0, -GlobalInf.flyrange_AI * 0.4f);

		// HUD: aim mark, speed and height gauges, the touch stick.
		GameObject hud = Kit.Obj("flighthud");
		hud.AddComponent<Joystick>();
		UIController ui = hud.AddComponent<UIController>();
		ui.playeraim = Kit.Add<UISprite>("playeraim", hud).gameObject;
		ui.playeraim.GetComponent<UISprite>().spriteName = "aim";
		ui.speedtick = Gauge(hud, "speedgauge", true, 25);
		ui.heighttick = Gauge(hud, "heightgauge", false, 1000);

		GameObject aipool = Kit.Obj("aipool");
		AIPool enemies = aipool.AddComponent<AIPool>();
		enemies.planetemplate = PlaneTemplate(aipool, "enemyplane");
		BuildingAIController building = Kit.Add<BuildingAIController>("enemybuilding", aipool, false);
		building.bodyself = Kit.Obj("body", building.gameObject).transform;
		building.health_con = building.gameObject.AddComponent<HealthControl>();
		building.FightDistance = 800;
		building.canFight = true;
		building.weapon = Kit.Add<WeaponFight>("weapon", building.gameObject);
		building.weapon.ismachinegun = true;
		enemies.buildingtemplate = building;

		GameObject fripool = Kit.Obj("friendpool");
		fripool.AddComponent<FriendPool>().planetemplate = PlaneTemplate(fripool, "friendplane");

		Kit.Add<NPCbulletpool>("bulletpool");
		Kit.Add<NPCmissilepool>("missilepool");
		Kit.Add<EffectPool>("effectpool");
	}

	// An inactive plane template: body with wing guns and the flare point.
	static AI_plane PlaneTemplate(GameObject pool, string name)
	{
		AI_plane plane = Kit.Add<AI_plane>(name, pool, false);
		plane.bodyself = Kit.Obj("body", plane.gameObject).transform;
		plane.leftfire = Kit.Obj("leftfire", plane.bodyself.gameObject).transform;
		plane.leftfire.localPosition = new Vector3(-4, 0, 2);
		plane.rightfire = Kit.Obj("rightfire", plane.bodyself.gameObject).transform;
		plane.rightfire.localPosition = new Vector3(4, 0, 2);
		plane.youdaodan_point = Kit.Obj("youdaodan_point", plane.bodyself.gameObject).transform;
		plane.youdaodan_point.localPosition = new Vector3(0, 0, -5);
		plane.health_con = plane.gameObject.AddComponent<HealthControl>();
		plane.FightDistance = 800;
		plane.rotatediss = 2;
		plane.patroldis = 500;
		return plane;
	}

	// A gauge: the needle (TickMove) and its ticks beside it, so the ticks stay put while the needle turns.
	static TickMove Gauge(GameObject hud, string name, bool isspeed, float maxval)
	{
		GameObject gauge = Kit.Obj(name, hud);
		TickMove needle = Kit.Add<TickMove>("needle", gauge);
		needle.gameObject.AddComponent<UISprite>().spriteName = "needle";
		needle.m_transform = needle.transform;
		needle.isspeed = isspeed;
		needle.maxval = maxval;
		needle.ticks = Kit.Array<UISprite>(gauge, "tick", 9);
		foreach (UISprite tick in needle.ticks)
			tick.spriteName = "tick";
		return needle;
	}
}
