/*
 * Checks level 1's actors other than the player: the hunter's EnemyAI, the dinosaur's and spider's
 * AttackingAI, the car's train2 mover, footprints, cracks and the gizmo marker. Tests place an
 * actor at set distances or call its hit methods, step frames, then read animator state,
 * NavMeshAgent speed and destination, health, kill count and clone counts. Deaths are followed
 * until the object leaves the scene, which fixes how many frames removal takes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hunter, the dinosaur and spider, the cars and the effects.</summary>
public class WorldTests : SceneTest
{
	public WorldTests() => GamePlayScene.StartLevel(1);

	[Fact]
	public void TheHunterStandsFarRunsCloserAndFightsNearby()
	{
		GameObject hunter = Get("Hunter");
		Animator anim = hunter.GetComponent<Animator>();
		NavMeshAgent agent = hunter.GetComponent<NavMeshAgent>();
		Assert.Equal((false, false, 0f), (anim.GetBool("Run"), anim.GetBool("KickPunch"), agent.speed));
		// At (1,0,20) the hunter runs at speed 5 with the player as destination. At (1,0,1) it
		// stops at speed 0 and switches to KickPunch.
		hunter.transform.position = new Vector3(1, 0, 20);
		Frames(1);
		Assert.Equal((true, false, 5f), (anim.GetBool("Run"), anim.GetBool("KickPunch"), agent.speed));
		Assert.Equal(Get("Player").transform.position, agent.destination);
		hunter.transform.position = new Vector3(1, 0, 1);
		Frames(1);
		Assert.Equal((false, true, 0f), (anim.GetBool("Run"), anim.GetBool("KickPunch"), agent.speed));
	}

	[Fact]
	public void TheHunterLosesHealthDiesAndHitsOnlyWhileAlive()
	{
		EnemyAI hunter = Get("Hunter").GetComponent<EnemyAI>();
		// Two hits one frame apart bring health from 3 to 1 but play the hit sound once. While the
		// hunter lives, its Fist costs the player 5. After death, 130 frames later the fist does
		// nothing, and the hunter is removed within 210 frames.
		hunter.gotHit();
		Frames(1);
		hunter.gotHit();
		Frames(1);
		Assert.Equal(1, hunter.Health);
		Assert.True(hunter.EnemyAnimator.GetBool("Hit"));
		Assert.Equal(1, Played("Hunter", "HitSound"));
		Host.Contact(Get("Fist"), Get("Player"));
		Frames(1);
		Assert.Equal(95, Player.PlayerHealth);
		hunter.gotHit();
		Frames(1);
		Assert.True(hunter.EnemyAnimator.GetBool("Death"));
		Assert.Equal(1, GameManager.EnemyKillCount);
		Assert.True(hunter.GetComponent<bl_MiniMapItem>().IconHidden);
		Assert.False(hunter.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal("Dead", hunter.gameObject.tag);
		Frames(130);
		Host.Contact(Get("Fist"), Get("Player"));
		Frames(1);
		Assert.Equal(95, Player.PlayerHealth);
		Frames(80);
		Assert.Null(Get("Hunter"));
	}

	[Fact]
	public void AMonsterWandersChasesAndAttacksOnceInFourSeconds()
	{
		// Unprovoked, the dinosaur walks or idles, aiming at one of DinoPoint1 to DinoPoint15 or
		// its own spot. At z=20 it runs at speed 6 to the player, and at z=3 it attacks. The first
		// bite lands at once, and the next comes after 200 frames but within 245, about four
		// seconds.
		AttackingAI dino = Get("Dinosaur").GetComponent<AttackingAI>();
		Assert.Contains(dino.Anim.playing, new[] { "Walk", "Idle1" });
		Assert.Equal(Enumerable.Range(1, 15).Select(k => "DinoPoint" + k), dino.WayPoints.Select(p => p.name));
		Assert.Contains(dino.agent.destination, dino.WayPoints.Select(p => p.transform.position).Append(dino.transform.position));
		dino.transform.position = new Vector3(1, 0, 20);
		Frames(1);
		Assert.Equal(("Run", 6f), (dino.Anim.playing, dino.agent.speed));
		Assert.Equal(Get("Player").transform.position, dino.agent.destination);
		dino.transform.position = new Vector3(1, 0, 3);
		Frames(1);
		Assert.Equal("Attack", dino.Anim.playing);
		Frames(1);
		Assert.Equal(95, Player.PlayerHealth);
		Frames(200);
		Assert.Equal(95, Player.PlayerHealth);
		Frames(45);
		Assert.Equal(90, Player.PlayerHealth);
	}

	[Fact]
	public void AMonsterLosesOneHealthAFrameAndDies()
	{
		AttackingAI dino = Get("Dinosaur").GetComponent<AttackingAI>();
		// Per the test name, health falls at most one per frame, so two hits in one frame do not
		// speed the kill. From 2, two more hit-and-frame steps kill it, and the body is gone
		// within 301 frames.
		dino.Hit();
		dino.Hit();
		Frames(2);
		Assert.Equal(2, dino.Health);
		for (int i = 0; i < 2; i++)
		{
			dino.Hit();
			Frames(1);
		}
		Assert.Equal("Death", dino.Anim.playing);
		Assert.Equal(1, Played("Dinosaur", "DinoDeathSound"));
		Assert.Equal(1, GameManager.EnemyKillCount);
		Assert.True(dino.GetComponent<bl_MiniMapItem>().IconHidden);
		Frames(301);
		Assert.Null(Get("Dinosaur"));
	}

	[Fact]
	public void AHeadShotKillsWithItsTexts()
	{
		AttackingAI spider = Get("Spider").GetComponent<AttackingAI>();
		// HedDeath kills outright, spawns the shot and score texts with one blood effect and
		// counts a kill. The spider is removed within 300 frames.
		spider.HedDeath();
		Frames(1);
		Assert.Equal("Death", spider.Anim.playing);
		Assert.Equal("Head SHOT", Get("ShotText(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal("+40", Get("ScoreText(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal(1, Count("Blood(Clone)"));
		Assert.Equal(1, GameManager.EnemyKillCount);
		Assert.True(spider.GetComponent<bl_MiniMapItem>().IconHidden);
		Frames(300);
		Assert.Null(Get("Spider"));
	}

	[Fact]
	public void ACarDrivesPausesForThePlayerAndStopsOncePicked()
	{
		GameObject car = Get("Car");
		train2 train = car.GetComponent<train2>();
		// The car is near x=5 after 59 frames. While the player is in CarTrigger it holds there
		// for 60 frames, and after the false contact call it reaches waypoint index 1. Once
		// pickupobjectThrowFnc has run, the next such call disables train2, leaving z at -50. Two
		// rock contacts make two explosions but play one hit sound.
		Frames(59);
		Assert.Equal(5, car.transform.position.x, 2);
		Host.Contact(Get("Player"), Get("CarTrigger"));
		Frames(60);
		Assert.Equal(5, car.transform.position.x, 2);
		Host.Contact(Get("Player"), Get("CarTrigger"), false);
		Frames(61);
		Assert.Equal(1, train.index);
		Player.pickupobjectThrowFnc();
		Frames(1);
		Host.Contact(Get("Player"), Get("CarTrigger"), false);
		Frames(60);
		Assert.False(train.enabled);
		Assert.Equal(-50, car.transform.position.z, 0);
		Host.Contact(car, Get("Rock"));
		Host.Contact(car, Get("Rock"));
		Assert.Equal(2, Count("Explosion(Clone)"));
		Assert.Equal(1, Played("Car", "HitSound"));
	}

	[Fact]
	public void FootPrintsLieAtTheRootsHeightAndParticlesGo()
	{
		// Only the terrain contact leaves a print, not the tree contact. The print takes the
		// player's height, 2, but not its x or z. A crack outlives 80 frames and is gone by 95.
		Get("Player").transform.position = new Vector3(3, 2, 4);
		Host.Contact(Get("LeftFoot"), Get("Tree"));
		Host.Contact(Get("LeftFoot"), Get("Terrain"));
		Assert.Equal(new Vector3(-0.2f, 2, 0), Get("LeftPrint(Clone)").transform.position);
		Assert.Equal((1, 0), (Count("LeftPrint(Clone)"), Count("RightPrint(Clone)")));
		Anim.SetBool("IsGrounded", false);
		Frames(1);
		Anim.SetBool("IsGrounded", true);
		Frames(80);
		Assert.Equal(1, Count("CrackImage(Clone)"));
		Frames(15);
		Assert.Equal(0, Count("CrackImage(Clone)"));
	}

	[Theory]
	[InlineData(1, 1f, "yellow")]
	[InlineData(2, 2f, "red")]
	[InlineData(3, 2f, "cyan")]
	[InlineData(4, 0f, null)]
	public void GizmoSphereFollowsNum(int num, float radius, string color)
	{
		// A num of 1 draws a yellow sphere of radius 1, 2 a red one and 3 a cyan one, both of
		// radius 2. Any other value draws nothing.
		DrawGizmos marker = Get("Marker").GetComponent<DrawGizmos>();
		marker.num = num;
		marker.OnDrawGizmos();
		Assert.Equal(color == null ? 0 : 1, Gizmos.spheres.Count);
		if (color != null)
			Assert.Equal((radius, typeof(Color).GetProperty(color).GetValue(null)), (Gizmos.spheres[0].radius, (object)Gizmos.spheres[0].color));
	}
}
