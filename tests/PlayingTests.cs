/*
 * Tests of level "Main", each started by the constructor's Play. They drive time with Levels.Wait,
 * Tap, Smash and Hit, then read the score, labels, walls, background offset, fragments and
 * save.dat. Several tests wait 2.1 s first, which is just past the first wall's arrival: the wall
 * test sees none at 1.9 s and one at 2.1 s. HitAt sets the score just before the hit, so the stop
 * and save see that score.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using pellerex;
using Xunit;

/// <summary>Level "Main": smash, hit, walls, tutorial, labels, background, fragments.</summary>
public class PlayingTests : GameTest
{
	public PlayingTests()
	{
		Play();
	}

	static Animator animator { get { return Levels.player.GetComponent<Animator>(); } }

	[Fact]
	public void ATapSmashesTheWallItReaches()
	{
		Levels.Wait(2.1f);
		GameObject wall = Levels.NearestWall();
		Levels.Tap();
		Assert.Contains("Attack", animator.triggers);
		Assert.True(Levels.Smash());
		Assert.True(wall == null);
		FragmentGroup fragments = (FragmentGroup)Object.FindObjectOfType(typeof(FragmentGroup));
		// The fragment group is expected at the smashed wall's x.
		Assert.Equal(wall.transform.position.x, fragments.transform.position.x);
		Assert.Contains("sound audioBreak", Engine.asked);
		Assert.Equal(1, game.score);
	}

	[Fact]
	public void NoBreakSoundWhenSoundIsOff()
	{
		// With sound turned off, a smash still scores but no break sound is asked for.
		game.turnoffsound = true;
		Levels.Wait(2.1f);
		Levels.Tap();
		Assert.True(Levels.Smash());
		Assert.Equal(1, game.score);
		Assert.DoesNotContain("sound audioBreak", Engine.asked);
	}

	[Fact]
	public void AHitStopsTheGameAndSavesTheBest()
	{
		HitAt(3);
		Assert.Equal("Too late", Levels.label.guiText.text);
		Assert.True(game.stopped);
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), w => Assert.Equal(0, w.GetComponent<Rigidbody2D>().velocity.x));
		// By 0.5 s after the hit, the label colour is expected to have changed.
		Levels.Wait(0.5f);
		Assert.NotEqual(Color.white, Levels.label.guiText.color);
		Levels.Wait(1.4f);
		// Game over is expected between 1.9 s (0.5 + 1.4) and 2.1 s after the hit.
		Assert.False(game.gameOver);
		Levels.Wait(0.2f);
		Assert.True(game.gameOver);
		Assert.Equal(3, SaveFile().high);

		// A fresh start reads the best score of 3 back from save.dat.
		Levels.Start(data);
		Assert.Equal(3, game.highScore);
	}

	[Fact]
	public void TooSoonAfterATapThatMissed()
	{
		Levels.Wait(2.1f);
		// A tap with no wall in reach, followed by a hit, gives "Too soon" rather than "Too late".
		Levels.Tap();
		Assert.True(Levels.Hit());
		Assert.Equal("Too soon", Levels.label.guiText.text);
	}

	[Fact]
	public void WallsComeAfterTheDelayThenAtRandomIntervalsUntilTheStop()
	{
		Levels.Wait(1.9f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Levels.Wait(0.2f);
		GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		// The first wall moves left at 6.2 units per second.
		Assert.Equal(-6.2f, first.GetComponent<Rigidbody2D>().velocity.x, 3);
		// Walls 2 to 5 each come between 0.5 and 3 s after the one before. The range is widened by
		// a frame on each side because the waiting is counted in whole frames.
		for (int walls = 2; walls < 6; walls++)
		{
			int frames = 0;
			while (GameObject.FindGameObjectsWithTag("Enemy").Length < walls) { Levels.Wait(Levels.frame); frames++; }
			Assert.InRange(frames * Levels.frame, 0.5f - Levels.frame, 3f + Levels.frame);
		}
		Assert.True(Levels.Hit());
		// After the hit, 4 s pass with no new wall, so the count stays at 5.
		Levels.Wait(4);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Enemy").Length);

		// OnBecameInvisible is expected to remove the wall by the next frame.
		first.SendMessage("OnBecameInvisible");
		Levels.Wait(Levels.frame);
		Assert.True(first == null);
	}

	[Fact]
	public void TutorialTextsOfTheFirstGameByScore()
	{
		string[] texts = { "Tap to smash the wall", "GOOD   !", "PERFECT   !", "EXCELLENT   !" };
		// Scores 0 to 3 each show their own tutorial text in the first game.
		for (int score = 0; score < 4; score++)
		{
			game.score = score;
			Levels.Wait(Levels.frame);
			Assert.Contains(texts[score], Labels);
		}
		// Once the score has reached 4, the tutorial stays off even when the score drops back to
		// 0.
		game.score = 4;
		Levels.Wait(Levels.frame);
		game.score = 0;
		Levels.Wait(Levels.frame);
		Assert.Empty(Labels.Intersect(texts));
	}

	[Fact]
	public void ScoreLabelsWhilePlayingAndAfterGameOverButNotInTheMenu()
	{
		game.highScore = 9;
		game.score = 7;
		Levels.Wait(Levels.frame);
		// While playing, only the score label is drawn, not the high score.
		Assert.Contains("7", Labels);
		Assert.DoesNotContain("9", Labels);
		Application.internetReachability = NetworkReachability.NotReachable;
		HitAt(7);
		Levels.Wait(2.1f);
		// After game over, the first two labels are the score and then the best. The best stays 9
		// because 7 is lower, and 9 is what save.dat holds.
		Assert.Equal(new[] { "7", "9" }, Labels.Take(2));
		Assert.Equal(9, SaveFile().high);
		Application.LoadLevel("StartScene");
		Levels.Wait(2 * Levels.frame);
		Assert.Empty(Labels);
	}

	static Renderer background { get { return GameObject.FindGameObjectsWithTag("Background")[0].GetComponent<Renderer>(); } }

	[Fact]
	public void BackgroundScrollsWrapsAndStopsForGood()
	{
		// After the first frame the offset is 0.01.
		Assert.Equal(0.01f, background.material.mainTextureOffset.x, 4);
		background.material.mainTextureOffset = new Vector2(0.995f, 0);
		Levels.Wait(Levels.frame);
		// Another 0.01 step takes 0.995 to 1.005, and wrapping past 1 leaves 0.005.
		Assert.Equal(0.005f, background.material.mainTextureOffset.x, 4);
		HitAt(0);
		float stopped = background.material.mainTextureOffset.x;
		// Even StartGame is not expected to restart the scroll after a hit: the offset is
		// unchanged a second later.
		game.StartGame();
		Levels.Wait(1);
		Assert.Equal(stopped, background.material.mainTextureOffset.x);
	}

	[Fact]
	public void OtherBackgroundsGoOnceTheSpringJointSettles()
	{
		Application.LoadLevel("Main");
		Engine.Frame(Levels.frame);
		// A spare Background-tagged object is expected to be removed one frame later.
		GameObject old = new GameObject("Old") { tag = "Background" };
		Levels.Wait(Levels.frame);
		Assert.True(old == null);

		GameObject springy = new GameObject("Springy");
		springy.AddComponent<Renderer>();
		springy.AddComponent<AudioSource>();
		springy.AddComponent<Rigidbody2D>();
		SpringJoint2D joint = springy.AddComponent<SpringJoint2D>();
		joint.connectedAnchor = new Vector2(0, 1);
		springy.AddComponent<BackgroundControl>();
		// While connectedAnchor is (0, 1) the spare background survives. Once the anchor is zero,
		// it is expected to be gone after the next frame.
		old = new GameObject("Old") { tag = "Background" };
		Levels.Wait(Levels.frame);
		Assert.False(old == null);
		joint.connectedAnchor = Vector2.zero;
		Levels.Wait(Levels.frame);
		Assert.True(old == null);
	}

	[Fact]
	public void FragmentsBurstFadeAndGo()
	{
		GameObject prefab = Levels.player.GetComponent<Player>().fragmentPrefab;
		GameObject group = (GameObject)Object.Instantiate(prefab, new Vector3(300, 100, 0), Quaternion.identity);
		Transform[] pieces = group.transform.Cast<Transform>().ToArray();
		Levels.Wait(Levels.frame);
		// Every piece but the first is expected to move upward, and each one at a speed between
		// 0.5 and 1.
		Assert.All(pieces.Skip(1), p => Assert.True(p.rigidbody2D.velocity.y > 0));
		Assert.All(pieces, p => Assert.InRange(p.rigidbody2D.velocity.magnitude, 0.5f, 1f));
		Levels.Wait(1.25f);
		// About 1.25 s in, the first piece is half faded. By about 1.55 s the whole group is
		// expected to be gone.
		Assert.InRange(pieces[0].renderer.material.color.a, 0.3f, 0.7f);
		Levels.Wait(0.3f);
		Assert.True(group == null);
	}

	[Fact]
	public void AFragmentOnTheGroundGetsTheFrictionForce()
	{
		GameObject piece = new GameObject("Piece");
		piece.AddComponent<Rigidbody2D>();
		piece.AddComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D { friction = 0.5f };
		piece.AddComponent<Fragment>();
		GameObject ground = new GameObject("Ground");
		Collider2D floor = ground.AddComponent<Collider2D>();
		floor.sharedMaterial = new PhysicsMaterial2D { friction = 1 };
		Collision2D touch = new Collision2D { collider = floor, contacts = new ContactPoint2D[1] };
		piece.SendMessage("OnCollisionStay2D", touch);
		// The expected value uses the piece's friction of 0.5, not the floor's 1: -6.2 * 0.5 *
		// -9.81 * 0.02 = 0.608.
		Assert.Equal(-6.2f * 0.5f * -9.81f * Time.fixedDeltaTime, piece.GetComponent<Rigidbody2D>().velocity.x, 3);
		ground.name = "Wall";
		piece.SendMessage("OnCollisionEnter2D", touch);
		// Entering contact with a collider on an object named Wall is expected to leave the
		// velocity unchanged.
		Assert.Equal(-6.2f * 0.5f * -9.81f * Time.fixedDeltaTime, piece.GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void FlashingTextTurnsHoldsAndReturns()
	{
		GUIText text = Levels.label.guiText;
		Levels.label.GetComponent<FlashingText>().Flash();
		// Red by 0.5 s, still red at 1.4 s, and white again by 2.1 s.
		Levels.Wait(0.5f);
		Assert.Equal(Color.red, text.color);
		Levels.Wait(0.9f);
		Assert.Equal(Color.red, text.color);
		Levels.Wait(0.7f);
		Assert.Equal(Color.white, text.color);
	}

	[Fact]
	public void DetectorCollidesWhileAnEnemyOverlaps()
	{
		GameObject detector = Levels.player.transform.GetChild(0).gameObject;
		Collider2D enemy1 = new GameObject("Wall") { tag = "Enemy" }.AddComponent<Collider2D>();
		Collider2D enemy2 = new GameObject("Wall") { tag = "Enemy" }.AddComponent<Collider2D>();
		Collider2D other = new GameObject("Other").AddComponent<Collider2D>();
		Detector detects = detector.GetComponent<Detector>();
		detector.SendMessage("OnTriggerEnter2D", enemy1);
		detector.SendMessage("OnTriggerEnter2D", enemy2);
		detector.SendMessage("OnTriggerExit2D", enemy1);
		detector.SendMessage("OnTriggerExit2D", other);
		// Enemy2 still overlaps, and an exit by a collider not tagged Enemy is expected to change
		// nothing.
		Assert.True(detects.colliding);
		detector.SendMessage("OnTriggerExit2D", enemy2);
		// Colliding turns false only when the last overlapping enemy leaves.
		Assert.False(detects.colliding);
	}

	[Fact]
	public void StopAtScoreZeroSavesNothing()
	{
		HitAt(0);
		Levels.Wait(2.1f);
		Assert.True(game.gameOver);
		// A stop at score 0 is expected to leave no save.dat behind.
		Assert.False(File.Exists(Path.Combine(data, "save.dat")));
	}

	[Fact]
	public void LoadAndReadSaveScoreWithAndWithoutASaveFile()
	{
		Assert.Equal((0, 0), (game.highScore, game.readsavescore()));
		using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(data, "save.dat"))))
		{
			// Two Int32 values in the order that SaveFile reads them: high score 7, then saved
			// score 4.
			writer.Write(7);
			writer.Write(4);
		}
		Levels.Start(data);
		Assert.Equal((7, 4), (game.highScore, game.readsavescore()));
	}

	[Fact]
	public void MouseInputOnWindowsAndTheGuiTakingATouch()
	{
		Levels.Start(data, RuntimePlatform.WindowsPlayer);
		Play();
		Input.mousePosition = new Vector3(3, 4, 0);
		Input.buttons.Add("Fire1");
		Levels.Wait(Levels.frame);
		// On Windows, pressing Fire1 is read as a touch that Began at the mouse position.
		Assert.Equal((true, TouchPhase.Began, 3f), (game.touched, game.touchPhase, game.touchPosition.x));
		Levels.Wait(Levels.frame);
		Assert.Equal(TouchPhase.Moved, game.touchPhase);
		Input.buttons.Clear();
		Levels.Wait(Levels.frame);
		// Releasing the button gives Ended and triggers Attack. The frame after that, nothing is
		// touched.
		Assert.Equal((true, TouchPhase.Ended), (game.touched, game.touchPhase));
		Assert.Contains("Attack", animator.triggers);
		Levels.Wait(Levels.frame);
		Assert.False(game.touched);

		Input.buttons.Add("Fire1");
		Input.mousePosition = new Vector3(9, 9, 0);
		// After GUITouch the press is ignored, so the touch position stays at the old x of 3.
		game.GUITouch();
		Levels.Wait(Levels.frame);
		Assert.Equal((false, 3f), (game.touched, game.touchPosition.x));
	}
}
