/*
 * Plays levels through the Play helper and checks enemy behaviour frame by frame: movement,
 * shooting, hiding, hit and death clips, command messages, the loading screen and the zoom effect.
 * Each test calls Play.Launch first, which resets the engine, player prefs and the GameManager
 * singleton and opens scene 0. Play.Level then stores the level on GameManager and opens scene
 * level + 1. Timed checks either run a fixed "wait" or poll with Play.Until, which returns false
 * if the condition never holds within the time limit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// When Enemy1 starts shooting on level 2, it must be within 2.1 units of one of these points.
	/// </summary>
	static readonly Vector3[] firstWaypoints = { new Vector3(-11, 0, 15), new Vector3(1, 0, 15), new Vector3(-5, 0, 13) };

	[Fact]
	public void LevelSetsItsThresholdAndStartsTheRound()
	{
		Play.Launch();
		Play.Level(6);
		// Levels 6 and 0 are both expected to give a threshold of 8.
		Assert.Equal(8, GameManager.Instance.LevelThreshold);
		Assert.True(GameManager.Instance.isGameStart);
		Play.Level(0);
		Assert.Equal(8, GameManager.Instance.LevelThreshold);
	}

	[Fact]
	public void RouteWalkerRunsToAWaypointAndShootsThePlayer()
	{
		Play.Launch();
		Play.Level(2);
		Assert.Contains(Play.Clip("Enemy1"), new[] { "Run2", "Walking2" });
		Assert.True(Play.Until(() => Play.Clip("Enemy1") == "ShootForward", 10));
		Vector3 at = Play.Find("Enemy1").transform.position;
		Assert.Contains(firstWaypoints, w => Vector3.Distance(w, at) < 2.1f);
		bool bloodShown = false;
		// The |= keeps a record that Blood was active at some point, so this only succeeds once
		// the blood effect has been shown and hidden again.
		Assert.True(Play.Until(() => (bloodShown |= Play.Find("Blood").activeSelf) && !Play.Find("Blood").activeSelf, 10));
		Assert.True(Play.Get<checkfire>("control").fireeee);
		int health = GameManager.Instance.PlayerHealth;
		// Hits must have lowered health below 50, always in steps that leave it a multiple of 5,
		// and the slider must show the same value.
		Assert.True(health < 50 && health % 5 == 0);
		Assert.Equal(health, Play.Get<Slider>("Health").value);
		Assert.Contains("Player Hitted !", Play.Do("wait 20"));
		// Within 20 seconds the enemy must stop shooting and move on.
		Assert.True(Play.Until(() => Play.Clip("Enemy1") != "ShootForward", 20));
	}

	[Fact]
	public void HiderAttacksThenHidesThenAttacksAgain()
	{
		Play.Launch();
		Play.Level(2, "wait 0.1");
		Assert.Equal("ShootForward", Play.Clip("Enemy2"));
		// The hiding lasts about four seconds: the enemy is still hiding 3.9 seconds after it
		// starts and shooting again by 4.1 seconds.
		Assert.True(Play.Until(() => Play.Clip("Enemy2") == "IdleFishing", 20));
		Play.Do("wait 3.9");
		Assert.Equal("IdleFishing", Play.Clip("Enemy2"));
		Play.Do("wait 0.2");
		Assert.Equal("ShootForward", Play.Clip("Enemy2"));
	}

	[Fact]
	public void OnLevelOneEnemiesAttackInPlaceAndNeverLeave()
	{
		Play.Launch();
		string log = Play.Level(1, "wait 20");
		// On level 1, Enemy1 has not moved from its spawn point after 20 seconds.
		Assert.Equal(new Vector3(-5, 0, 20), Play.Find("Enemy1").transform.position);
		Assert.Equal("ShootForward", Play.Clip("Enemy1"));
		Assert.Equal("ShootForward", Play.Clip("Enemy2"));
		Assert.Contains("Player Hitted !", log);
		Assert.DoesNotContain("Bullets limit reached", log);
		// A collider of radius 3 at (0, 0, 5) must stop all further hits, so health stays the same
		// over the next 10 seconds.
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<Collider>().radius = 3;
		wall.transform.position = new Vector3(0, 0, 5);
		int health = GameManager.Instance.PlayerHealth;
		Assert.DoesNotContain("Player Hitted !", Play.Do("wait 10"));
		Assert.Equal(health, GameManager.Instance.PlayerHealth);
	}

	[Fact]
	public void InjuredWalkerRunsInjured()
	{
		Play.Launch();
		Play.Level(2);
		// Dropping hp to 50 switches the run clip to InjuryRun within 0.1 seconds.
		Play.Get<Status>("Enemy1").hp = 50;
		Play.Do("wait 0.1");
		Assert.Equal("InjuryRun", Play.Clip("Enemy1"));
	}

	[Fact]
	public void HitWhileShootingPlaysEitherHitClipThenResumes()
	{
		Play.Launch();
		foreach (string enemy in new[] { "Enemy1", "Enemy2" })
		{
			// The level is reloaded for each enemy so that hits on Enemy1 do not carry over to
			// Enemy2.
			Play.Level(1, "wait 0.1");
			HashSet<string> clips = new HashSet<string>();
			// Over 40 rounds both hit clips must turn up, and after each hit the enemy must be
			// back in InjuryRun within a second.
			for (int i = 0; i < 40; i++)
			{
				// ShootForward is forced before each hit, because the check is for the hit
				// reaction while shooting.
				Play.Get<Animation>(enemy).Play("ShootForward");
				Play.Do("send " + enemy + " HittedAction");
				clips.Add(Play.Clip(enemy));
				Play.Do("wait 1");
				Assert.Equal("InjuryRun", Play.Clip(enemy));
			}
			Assert.Equal(new HashSet<string> { "HittedShootPos", "HittedStand" }, clips);
		}
	}

	[Fact]
	public void DeathClipFitsWhatTheEnemyWasDoing()
	{
		Play.Launch();
		// Each row pairs the clip playing when the enemy dies with the death clip expected 0.6
		// seconds later.
		string[,] cases = { { "ShootForward", "SlowmotionDieShooting" }, { "IdleFishing", "SlowmotionDieSitting" }, { "Run2", "SlowmotionDieWalking" }, { "LookAround2", "SlowmotionDieStanding" } };
		foreach (string enemy in new[] { "Enemy1", "Enemy2" })
			for (int i = 0; i < cases.GetLength(0); i++)
			{
				Play.Level(1, "wait 0.1");
				Play.Get<Animation>(enemy).Play(cases[i, 0]);
				Play.Do("send " + enemy + " DeadAction", "wait 0.6");
				Assert.Equal(cases[i, 1], Play.Clip(enemy));
				Assert.False(Play.Get<CharacterController>(enemy).enabled);
				// One second after the death clip starts, the Animation and the enemy's behaviour
				// (TerrorBehaviour1 or TerrorBehaviour2) must both be disabled.
				Play.Do("wait 1");
				Assert.False(Play.Get<Animation>(enemy).enabled);
				Assert.False(enemy == "Enemy1" ? Play.Get<TerrorBehaviour1>(enemy).enabled : Play.Get<TerrorBehaviour2>(enemy).enabled);
			}
	}

	[Fact]
	public void DeadWalkerNoLongerMoves()
	{
		Play.Launch();
		// Enemy1 is killed half a second in, while it is still walking, so it must stay put and
		// use the walking death clip.
		Play.Level(2, "wait 0.5", "send Enemy1 DeadAction", "wait 0.6");
		Vector3 at = Play.Find("Enemy1").transform.position;
		Play.Do("wait 5");
		Assert.Equal(at, Play.Find("Enemy1").transform.position);
		Assert.Equal("SlowmotionDieWalking", Play.Clip("Enemy1"));
	}

	[Fact]
	public void PauseLookAroundFreezeAndAttackCommands()
	{
		Play.Launch();
		// SetPauseAnimation 2 turns the Animation off for about two seconds: it is still off at
		// 1.9 and back on at 2.1.
		Play.Level(2, "send Enemy1 SetPauseAnimation 2", "wait 1.9");
		Assert.False(Play.Get<Animation>("Enemy1").enabled);
		Play.Do("wait 0.2");
		Assert.True(Play.Get<Animation>("Enemy1").enabled);
		Play.Do("send Enemy2 doCommand 4", "wait 0.3");
		Assert.Contains(Play.Clip("Enemy2"), new[] { "LookAround2", "SitdownLookAround", "IdleSitdownOnce" });
		// doCommand 5 freezes Enemy1: its position stays the same and its behaviour and Animation
		// are turned off.
		Play.Do("send Enemy1 doCommand 5");
		Vector3 at = Play.Find("Enemy1").transform.position;
		Play.Do("wait 1");
		Assert.Equal(at, Play.Find("Enemy1").transform.position);
		Assert.False(Play.Get<TerrorBehaviour1>("Enemy1").enabled);
		Assert.False(Play.Get<Animation>("Enemy1").enabled);
		Play.Do("send Enemy2 setAttack");
		Assert.True(Play.Get<TerrorBehaviour2>("Enemy2").autoattackplayerflag);
	}

	[Fact]
	public void LoadingScreenOpensSelectionAfterAFifthOfASecond()
	{
		// The loading scene, 12, is still open at 0.18 seconds and has switched to selection,
		// scene 1, by 0.22.
		Play.Launch("load 12", "wait 0.18");
		Assert.Equal(12, Application.loadedLevel);
		Play.Do("wait 0.04");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Find("Selection"));
	}

	[Fact]
	public void ZoomScalesBackAndForth()
	{
		Play.Launch();
		GameObject target = Play.Find("NewUpdate");
		// The scale goes out and back: y is near 2 after 0.5 seconds, the scale reaches (2, 3, 4)
		// after a second and is back at (1, 1, 1) after another second.
		GameManager.Instance.ZoomInOutModifier(target, 1, 2, 3, 4);
		Play.Do("wait 0.5");
		Assert.InRange(target.transform.localScale.y, 1.9f, 2.1f);
		Play.Do("wait 0.5");
		Assert.True(Vector3.Distance(new Vector3(2, 3, 4), target.transform.localScale) < 0.1f);
		Play.Do("wait 1");
		Assert.True(Vector3.Distance(new Vector3(1, 1, 1), target.transform.localScale) < 0.1f);
	}
}
