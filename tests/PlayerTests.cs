/*
 * Drives the player controller, PlayerMovement, in level 1 through key presses, button callbacks,
 * direct calls to its action methods and stepped frames. It asserts on Animator parameters, static
 * flags on PlayerMovement, counts of played clips and spawned clones. Methods such as
 * KickComplete, PunchComplete and Throwcomplete are called directly to end or advance an action,
 * so the tests fix their order and effects. Fireball tests keep the order HasFirCeFnc, frames of
 * charging, IsFireFnc, then FireThrowFnc. The SceneTest helper Fireball repeats that order with
 * 100 charge frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Xunit;

/// <summary>The player's attacks, fireball, stamina, hits, landing, aim, bat and throw.</summary>
public class PlayerTests : SceneTest
{
	/// <summary>
	/// Every test here begins from a freshly started level 1.
	/// </summary>
	public PlayerTests() => GamePlayScene.StartLevel(1);

	[Fact]
	public void KickAndPunchKeysPlayEachSoundOnceUntilReArmed()
	{
		// The second L press plays no second kick sound. The sound plays once per attack and
		// becomes playable again after KickComplete, so the count goes 1 and then 2.
		Key(KeyCode.L);
		Key(KeyCode.L);
		Assert.True(Anim.GetBool("Kick"));
		Assert.True(PlayerMovement.PlayerAttack);
		Assert.Equal(1, Played("Player", "KickSound"));
		Player.KickComplete();
		Assert.False(PlayerMovement.PlayerAttack);
		Key(KeyCode.L);
		Assert.Equal(2, Played("Player", "KickSound"));
		Key(KeyCode.M);
		Key(KeyCode.M);
		Assert.True(Anim.GetBool("Punch"));
		Assert.Equal(1, Played("Player", "PunchSound"));
		// SoundEffectOffFnc makes the sounds playable again, so one more M and L press play them
		// again: punches reach 2 and kicks 3.
		Player.SoundEffectOffFnc();
		Key(KeyCode.M);
		Key(KeyCode.L);
		Assert.Equal((2, 3), (Played("Player", "PunchSound"), Played("Player", "KickSound")));
		Player.PunchComplete();
		Assert.False(PlayerMovement.PlayerAttack);
		// ActionFnc sets PlayerAttack on its own, without a key press.
		Player.ActionFnc();
		Assert.True(PlayerMovement.PlayerAttack);
	}

	[Fact]
	public void KeyNAlternatesKickAndPunch()
	{
		// N first kicks, and the next N punches.
		Key(KeyCode.N);
		Assert.Equal((true, false), (Anim.GetBool("Kick"), Anim.GetBool("Punch")));
		Key(KeyCode.N);
		Assert.True(Anim.GetBool("Punch"));
	}

	[Fact]
	public void QuickTapKicksSlowTapPunchesNeitherWhileItsOwnStatePlays()
	{
		PointerClick button = Get("PunchKickButton").GetComponent<PointerClick>();
		// After 60 idle frames (one second) a tap punches, and a tap 10 frames later kicks. While
		// the kick or punch state is playing, the matching tap is refused. The bools are cleared
		// first, so a set flag could only come from that tap.
		Frames(60);
		button.PunchKick();
		Assert.Equal((false, true), (Anim.GetBool("Kick"), Anim.GetBool("Punch")));
		Frames(10);
		button.PunchKick();
		Assert.True(Anim.GetBool("Kick"));
		Anim.SetBool("Kick", false);
		Anim.Play("kick");
		button.PunchKick();
		Assert.False(Anim.GetBool("Kick"));
		Anim.SetBool("Punch", false);
		Anim.Play("punch");
		Frames(30);
		button.PunchKick();
		Assert.False(Anim.GetBool("Punch"));
	}

	[Fact]
	public void FireballIsChargedReleasedAndThrown()
	{
		// Charging parents the new ball to the right hand and sets Attack. The 100 frames at 1/60
		// s bring the charge timer to about 1.67 s, inside 1.5 to 1.7.
		Player.HasFirCeFnc();
		Frames(1);
		GameObject ball = Get("FireBall(Clone)");
		Assert.Same(Player.RightHand.transform, ball.transform.parent);
		Assert.True(Anim.GetBool("Attack"));
		Frames(99);
		Assert.InRange(Player.timer, 1.5f, 1.7f);
		Player.IsFireFnc();
		Assert.True(PlayerMovement.PlayerStamnaReduce);
		Assert.False(Anim.GetBool("Attack"));
		Player.FireThrowFnc();
		// After the throw the ball is moved to x=10, and one frame later it is at 9. The thrown
		// ball is a trigger without gravity and has no parent.
		ball.transform.position = new Vector3(10, 0, 0);
		Frames(1);
		Assert.True(ball.GetComponent<CapsuleCollider>().isTrigger);
		Assert.False(ball.GetComponent<Rigidbody>().useGravity);
		Assert.Null(ball.transform.parent);
		Assert.Equal(new Vector3(9, 0, 0), ball.transform.position);
		Assert.True(ParticleCollision.FireballDestroy);
		// Touching the player leaves the ball in place, and FireGhola clears within 150 frames.
		// Only the terrain contact destroys the ball and clears FireballDestroy.
		Host.Contact(ball, Get("Player"));
		Frames(150);
		Assert.False(PlayerMovement.FireGhola);
		Assert.True(ball);
		Host.Contact(ball, Get("Terrain"));
		Frames(1);
		Assert.False(ball);
		Assert.False(ParticleCollision.FireballDestroy);
	}

	[Fact]
	public void FireballReleasedTooSoonIsLost()
	{
		// Releasing after 30 frames (half a second) is too soon. The ball is removed, NotAttack is
		// set, the long-press hint shows and no stamina drain starts.
		PlayerPrefs.SetInt("MainButtonsTaturial", 1);
		Player.HasFirCeFnc();
		Frames(30);
		Player.IsFireFnc();
		Frames(1);
		Assert.Equal(0, Count("FireBall(Clone)"));
		Assert.Equal((false, true), (Anim.GetBool("Attack"), Anim.GetBool("NotAttack")));
		Assert.Equal("You Should Long Press Until Fire is Complete", Player.TautrialText.text);
		Assert.False(PlayerMovement.PlayerStamnaReduce);
	}

	[Fact]
	public void NoFireballWithoutMoreThanFiftyStamina()
	{
		// Exactly 50 is refused, so the fireball needs stamina strictly above 50.
		Player.PlayerStamna = 50;
		Player.HasFirCeFnc();
		Frames(1);
		Assert.Equal(0, Count("FireBall(Clone)"));
		Assert.False(Anim.GetBool("Attack"));
	}

	[Fact]
	public void StaminaRefillsSlowlyFasterWhileHeldUpTo100()
	{
		Slider slider = Get("StamnaSlider").GetComponent<Slider>();
		// Idle refill from 60 reaches 60.5 to 61 in 10 frames. Holding the button raises the next
		// 10 frames to 65.5 to 71. The slider tracks the value, which stops at 100, and the
		// stamina animation and particle then end.
		Player.PlayerStamna = 60;
		Frames(10);
		Assert.InRange(Player.PlayerStamna, 60.5f, 61);
		Player.StamnaFncPointerDown();
		Assert.True(Anim.GetBool("stamna"));
		Assert.True(Get("StamnaParticle").activeSelf);
		Assert.Equal(1, Played("Player", "Stamna"));
		Frames(10);
		Assert.InRange(Player.PlayerStamna, 65.5f, 71);
		Assert.Equal(Player.PlayerStamna, slider.value);
		Frames(100);
		Assert.Equal(100, Player.PlayerStamna);
		Assert.False(Anim.GetBool("stamna"));
		Assert.False(Get("StamnaParticle").activeSelf);
	}

	[Theory]
	[InlineData("air")]
	[InlineData("fire")]
	[InlineData("sprint")]
	public void StaminaDrainsAfterAReleasedFireball(string how)
	{
		// A released but unthrown fireball starts the drain. Running in the air sets stamina
		// straight to 30, and the HasFire state sets it to 20, both leaving PlayerStamnaReduce
		// clear. Sprinting at InputVertical 2 takes 0.09 to 0.3 per frame and keeps the flag set.
		Fireball(false);
		if (how == "air")
		{
			Anim.SetBool("IsGrounded", false);
			Anim.SetFloat("InputVertical", 1);
		}
		else if (how == "fire")
			Anim.Play("HasFire");
		else
			Anim.SetFloat("InputVertical", 2);
		float before = Player.PlayerStamna;
		Frames(1);
		if (how == "sprint")
			Assert.InRange(Player.PlayerStamna, before - 0.3f, before - 0.09f);
		else
			Assert.Equal(how == "air" ? 30 : 20, Player.PlayerStamna);
		Assert.Equal(how == "sprint", PlayerMovement.PlayerStamnaReduce);
		Assert.Equal(Player.PlayerStamna, Get("StamnaSlider").GetComponent<Slider>().value);
	}

	[Fact]
	public void AHitCostsFiveHealthThenTwoSecondsWithoutHits()
	{
		// A second hit one frame later costs nothing, so health is 95, not 90. Only after 120
		// frames (2 s) does a hit land again. A hit while AttackFire plays costs nothing.
		Player.gotHit();
		Assert.True(Anim.GetBool("Hit"));
		Frames(1);
		Player.gotHit();
		Frames(1);
		Assert.Equal(95, Player.PlayerHealth);
		Assert.Equal(1, Played("Player", "HitSound"));
		Frames(120);
		Player.gotHit();
		Frames(1);
		Assert.Equal(90, Player.PlayerHealth);
		Assert.Equal(2, Played("Player", "HitSound"));
		Frames(120);
		Anim.Play("AttackFire");
		Player.gotHit();
		Frames(1);
		Assert.Equal(90, Player.PlayerHealth);
	}

	[Fact]
	public void ThePlayerDiesOnceAtZeroHealth()
	{
		// From 5 health one hit reaches 0, setting Death and making the body kinematic. Death is
		// cleared by hand and stays clear, so the death runs once.
		Player.PlayerHealth = 5;
		Player.gotHit();
		Frames(1);
		Assert.True(Anim.GetBool("Death"));
		Assert.True(Get("Player").GetComponent<Rigidbody>().isKinematic);
		Anim.SetBool("Death", false);
		Frames(1);
		Assert.False(Anim.GetBool("Death"));
	}

	[Fact]
	public void ALandingLeavesOneCrackASecond()
	{
		// Two landings within a few frames leave one crack, placed at the player, and one landing
		// sound. A landing 60 frames (one second) later plays the sound again.
		for (int landing = 0; landing < 2; landing++)
		{
			Anim.SetBool("IsGrounded", false);
			Frames(1);
			Anim.SetBool("IsGrounded", true);
			Frames(1);
		}
		Assert.Equal(1, Count("CrackImage(Clone)"));
		Assert.Equal(Get("Player").transform.position, Get("CrackImage(Clone)").transform.position);
		Assert.Equal(1, Played("Player", "AfterJumpSound"));
		Frames(60);
		Anim.SetBool("IsGrounded", false);
		Frames(1);
		Anim.SetBool("IsGrounded", true);
		Frames(1);
		Assert.Equal(2, Played("Player", "AfterJumpSound"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StrafingShowsTheFireButtonAndShiftsTheCamera(bool strafing)
	{
		// Strafing shows the fire button and crosshair and sets the camera's right offset to 0.79;
		// otherwise the offset is 0.
		Anim.SetBool("IsStrafing", strafing);
		Frames(1);
		Assert.Equal(strafing, Get("FireButton").activeSelf);
		Assert.Equal(strafing, Get("CrossHair").activeSelf);
		Assert.Equal(strafing ? 0.79f : 0, Get("Main Camera").GetComponent<v3rdPersonCamera>().rightOffset);
	}

	[Fact]
	public void TheBatIsPickedUpAndSwitched()
	{
		// The pickup sets StickPick both as a static and as a saved pref, hides its minimap icon
		// and shows the bat. The pickup object is gone one frame later. BatSwitchFnc toggles the
		// bat, with the punch button always opposite it.
		Host.Contact(Get("Player"), Get("BatPickup"));
		Assert.True(SceneManager.StickPick);
		Assert.Equal(1, PlayerPrefs.GetInt("StickPick"));
		Assert.True(Get("BatPickup").GetComponent<bl_MiniMapItem>().IconHidden);
		Assert.True(Player.Bat.activeSelf);
		Frames(1);
		Assert.Null(Get("BatPickup"));
		Player.BatSwitchFnc();
		Assert.Equal((false, true, false), (Player.Bat.activeSelf, Player.PunchButton.activeSelf, Player.BatButton.activeSelf));
		Player.BatSwitchFnc();
		Assert.Equal((true, false, true), (Player.Bat.activeSelf, Player.PunchButton.activeSelf, Player.BatButton.activeSelf));
	}

	[Fact]
	public void ABatStrikeKillsAHunter()
	{
		Player.Bat.SetActive(true);
		EnemyAI hunter = Get("Hunter").GetComponent<EnemyAI>();
		// Touching with a bat that is not striking leaves the hunter at 3. During a strike,
		// started by B, the baseball_strike state and BatStrike, one contact kills it.
		Host.Contact(Player.Bat, hunter.gameObject);
		Frames(1);
		Assert.Equal(3, hunter.Health);
		Key(KeyCode.B);
		Assert.True(Anim.GetBool("BatStrike"));
		Anim.Play("baseball_strike");
		Player.BatStrike();
		Host.Contact(Player.Bat, hunter.gameObject);
		Frames(1);
		Assert.True(hunter.Death);
		Player.batstrikecomplete();
		Assert.False(PlayerMovement.IsBatStrike);
	}

	[Theory]
	[InlineData("Hit")]
	[InlineData("kick")]
	[InlineData("baseball_strike")]
	[InlineData("strik")]
	public void NoBatStrikeWhileAnotherMovePlays(string state)
	{
		// B must not start a strike while any of these states plays.
		Anim.Play(state);
		Key(KeyCode.B);
		Assert.False(Anim.GetBool("BatStrike"));
	}

	[Fact]
	public void ActionKeyPicksUpAndPutsTheBatAway()
	{
		// With the bat out and ActionButton set, U starts PickUp, hides the bat, sets batcheck and
		// clears ActionButton.
		Player.Bat.SetActive(true);
		GameManager.ActionButton = true;
		Key(KeyCode.U);
		Assert.True(Anim.GetBool("PickUp"));
		Assert.False(Player.Bat.activeSelf);
		Assert.True(Player.batcheck);
		Assert.False(GameManager.ActionButton);
	}

	[Fact]
	public void PickUpAndThrowEventsSetTheirFlags()
	{
		// The calls run in order. Throwcomplete ends PickUp and sets ObjectThrow.
		// pickupobjectThrowFnc sets ObjectMove and CameraPosition, and CameraPosFnc clears only
		// the latter.
		Player.PickUpObject();
		Assert.True(Anim.GetBool("PickUp"));
		Player.Throwcomplete();
		Assert.Equal((false, true), (Anim.GetBool("PickUp"), Player.ObjectThrow));
		Player.pickupobjectThrowFnc();
		Assert.Equal((true, true), (Player.ObjectMove, Player.CameraPosition));
		Player.CameraPosFnc();
		Assert.False(Player.CameraPosition);
	}
}
