// The build scenes, built in code with the objects and field values that the scene files would hold.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Every clip name the enemies play or test for; each gets a blank placeholder clip.</summary>
	static readonly string[] clipNames = { "Fishing", "HittedShootPos", "HittedSitdown", "HittedStand", "IdleFishing", "IdleSitdownOnce", "InjuryRun",
		"LookAround2", "Run", "Run2", "ShootForward", "ShootPos", "ShootStand", "SitdownLookAround", "SlowmotionDieShooting", "SlowmotionDieSitting",
		"SlowmotionDieStanding", "SlowmotionDieWalking", "Standup", "StandupSlowly", "Walking", "Walking2" };

	/// <summary>
	/// Scene indices: 0 is the main menu, 1 the level selection, 2 to 11 levels 1 to 10, and 12 the
	/// loading scene, so level 3 is scene 4.
	/// </summary>
	public static void Register()
	{
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = Selection;
		for (int level = 1; level <= 10; level++)
		{
			// A fresh copy per pass, since the lambda would otherwise capture the loop variable
			// and every level scene would see its final value, 11.
			int thisLevel = level;
			Engine.scenes[level + 1] = () => Level(thisLevel);
		}
		Engine.scenes[12] = () => new GameObject("Loading").AddComponent<GameScene>();
	}

	static void MainMenu()
	{
		new GameObject("LockInApps").AddComponent<LockInApps>();
		new GameObject("BgSound").AddComponent<BgSoundController>();
		new GameObject("MainMenu").AddComponent<MainMenuScript>();
		foreach (string dialog in new[] { "HelpScreen", "ExitDialog", "RateUs", "NewUpdate", "ModeSelect" })
			new GameObject(dialog);
	}

	static void Selection()
	{
		SelectionScript selection = new GameObject("Selection").AddComponent<SelectionScript>();
		selection.lockSprite = new Sprite();
		selection.levels = new GameObject("Levels");
		selection.leftbtn = new GameObject("Left");
		selection.rightbtn = new GameObject("Right");
		for (int level = 1; level <= 10; level++)
		{
			int thisLevel = level;
			// Buttons sit in a row at x = level under Levels, each with a Lock child at its
			// centre.
			Button button = Child(selection.levels, "Level" + level, new Vector3(level, 0, 0)).AddComponent<Button>();
			Child(button.gameObject, "Lock", new Vector3());
			button.onClick += () => selection.TrackBtnUp(thisLevel);
			selection.selectionButtons.Add(button);
		}
	}

	static void Level(int level)
	{
		new GameObject("Level").AddComponent<LevelEnabler>();
		new GameObject("control").AddComponent<checkfire>();
		GameObject player = new GameObject("Player");
		// Ray casts hit the player as a sphere of radius 2 around its position, the origin.
		player.AddComponent<Collider>().radius = 2;
		Slider health = new GameObject("Health").AddComponent<Slider>();
		health.value = 50;
		GameObject blood = new GameObject("Blood");
		// Blood and Bullet start inactive, so Find does not see them, and clones made with
		// Instantiate start inactive too.
		blood.SetActive(false);
		GameObject bullet = new GameObject("Bullet");
		bullet.SetActive(false);
		TerrorBehaviour1 walker = Enemy<TerrorBehaviour1>("Enemy1", new Vector3(-5, 0, 20));
		// dynamic binds these field names at run time, letting one loop fill both enemy types,
		// which share no base class here beyond MonoBehaviour.
		foreach (dynamic enemy in new MonoBehaviour[] { walker, Enemy<TerrorBehaviour2>("Enemy2", new Vector3(5, 0, 20)) })
		{
			enemy.enemyLevel = level;
			enemy.target = player.transform;
			enemy.bullet = bullet;
			enemy.shotPos = enemy.transform.FindChild("ShotPos");
			enemy.shotAudio = enemy.GetComponent<AudioSource>();
			enemy.slider = health;
			enemy.blood = blood;
		}
		// Only the first enemy gets waypoints: three routes of two points each.
		walker.attackwaypoints1 = Route(1, new Vector3(-11, 0, 15), new Vector3(-11, 0, 8));
		walker.attackwaypoints2 = Route(2, new Vector3(1, 0, 15), new Vector3(1, 0, 8));
		walker.attackwaypoints3 = Route(3, new Vector3(-5, 0, 13), new Vector3(-5, 0, 6));
	}

	/// <summary>
	/// The enemy stands at position facing the origin, e.g. from (-5, 0, 20) it looks along (5, 0,
	/// -20).
	/// </summary>
	static T Enemy<T>(string name, Vector3 position) where T : MonoBehaviour, new()
	{
		GameObject enemy = new GameObject(name);
		enemy.transform.position = position;
		enemy.transform.rotation = Quaternion.LookRotation(new Vector3() - position);
		// Its parts, clips and ShotPos child are added before the behaviour, so the Awake that
		// AddComponent runs can already find them.
		enemy.AddComponent<Status>();
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<AudioSource>();
		Animation animation = enemy.AddComponent<Animation>();
		foreach (string clip in clipNames)
			animation.AddClip(new AnimationClip { length = 1 }, clip);
		Child(enemy, "ShotPos", new Vector3(0, 1.5f, 0.5f));
		return enemy.AddComponent<T>();
	}

	static Transform[] Route(int number, params Vector3[] points)
	{
		// Every waypoint of a route gets the same name, e.g. Route1, and has no parent.
		return Array.ConvertAll(points, p => { GameObject waypoint = new GameObject("Route" + number); waypoint.transform.position = p; return waypoint.transform; });
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
