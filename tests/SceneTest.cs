using System.Linq;
using ControlFreak2;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and no prefs, and reaches a level through the main menu.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		// A new run of the game starts with this false; a former test's throw may have left it set.
		ParticleCollision.FireballDestroy = false;
	}

	protected static GameObject Get(string name) => GamePlayScene.Get(name);
	protected static PlayerMovement Player => Get("Player").GetComponent<PlayerMovement>();
	protected static Animator Anim => Get("Player").GetComponent<Animator>();
	protected static GameManager Game => Get("GamePlayManager").GetComponent<GameManager>();
	protected static int Count(string name) => Host.Scene.Count(g => g.name == name);
	protected static int Played(string obj, string clip) => Get(obj).GetComponent<AudioSource>().played.Count(c => c.name == clip);

	protected static void Frames(int n, float deltaTime = 1f / 60)
	{
		while (n-- > 0)
			Host.Frame(deltaTime);
	}

	protected static void Key(KeyCode key)
	{
		CF2Input.Press(key);
		Host.Frame();
	}

	/// <summary>The fireball charged for 100 frames and released; thrown too when asked.</summary>
	protected static GameObject Fireball(bool thrown)
	{
		Player.HasFirCeFnc();
		Frames(100);
		Player.IsFireFnc();
		if (thrown)
			Player.FireThrowFnc();
		Frames(1);
		return Get("FireBall(Clone)");
	}
}
