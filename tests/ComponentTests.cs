/*
 * Tests that build GameObjects by hand with AddComponent, outside any level, and drive them with
 * Engine.Frame or the Levels helpers. The GameTest constructor has already started StartScene with
 * a save folder of its own. They cover sprite animation, touch and mouse reading, the flat
 * rotation, the Facebook share button, the game-over layout and the Android video-ad bridge.
 * Outside calls are checked through the strings kept in Engine.asked.
 */
using System.Linq;
using UnityEngine;
using pellerex;
using Xunit;

/// <summary>Components and screens that no level holds, on objects made as Unity would.</summary>
public class ComponentTests : GameTest
{
	[Fact]
	public void SpriteAnimationPlaysCallsBackAtTheLastFrameAndPauses()
	{
		GameObject go = new GameObject("Animated");
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		// At 10 frames per second, each 0.1 s Engine.Frame below is one sprite step.
		animation.framesPerSecond = 10;
		Sprite[] frames = { new Sprite(), new Sprite(), new Sprite() };
		int calls = 0;
		animation.Play(frames, data => calls++, null);

		Engine.Frame(0.1f);
		Assert.Same(frames[0], sprite.sprite);
		Engine.Frame(0.1f);
		Assert.Same(frames[1], sprite.sprite);
		Assert.Equal(0, calls);
		// The third step is expected to reach the last frame. By the end of the fourth step the
		// callback has run exactly once.
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		Assert.Equal(1, calls);
		animation.Pause();
		Engine.Frame(0.1f);
		// After Pause, one more frame is expected to show the first sprite again.
		Assert.Same(frames[0], sprite.sprite);
	}

	[Fact]
	public void TouchPointOnAPhoneAndTheMouseOnWindows()
	{
		Vector2 point = Vector2.zero;
		Input.touches = new[] {
			new Touch { phase = TouchPhase.Began, position = new Vector2(1, 2) },
			new Touch { phase = TouchPhase.Moved, position = new Vector2(5, 6) } };
		// With two touches, the expected answer is the second touch's phase and position, (5, 6).
		Assert.Equal(TouchPhase.Moved, Common.getTouchPoint(ref point));
		Assert.Equal((5f, 6f), (point.x, point.y));

		// Once the GUI has taken the touch, the same read is expected to give Canceled.
		game.GUITouch();
		Assert.Equal(TouchPhase.Canceled, Common.getTouchPoint(ref point));

		// Restarting as WindowsPlayer makes the mouse count: holding Fire1 reads as Began at
		// mousePosition.
		Levels.Start(data, RuntimePlatform.WindowsPlayer);
		Input.mousePosition = new Vector3(7, 8, 0);
		Input.buttons.Add("Fire1");
		Assert.Equal(TouchPhase.Began, Common.getTouchPoint(ref point));
		Assert.Equal((7f, 8f), (point.x, point.y));
	}

	[Fact]
	public void FlatRotationTurnsAVectorAboutZ()
	{
		// (0, 1) is 90 degrees from the x axis. A turn of 90 degrees about Z has half-angle 45
		// degrees, so z = sin 45 = 0.7071 and w = cos 45 = 0.7071.
		Quaternion rotation = Common.FlatRotation(new Vector2(0, 1));
		Assert.Equal(0.7071f, rotation.z, 3);
		Assert.Equal(0.7071f, rotation.w, 3);
	}

	static GUIText ShareButton()
	{
		GameObject go = new GameObject("Share");
		GUIText text = go.AddComponent<GUIText>();
		facebook_code share = go.AddComponent<facebook_code>();
		share.shx = 0.1f;
		share.shy = 0.1f;
		// Runs one frame before the tap. The caller then reads the GUIText that the share
		// component writes its result into.
		Engine.Frame(Levels.frame);
		TapShare();
		return text;
	}

	static void TapShare()
	{
		// The share tests expect this point to land on the button placed by shx and shy. They
		// expect the three frames after it to be enough for the result text to appear.
		Levels.Click(new Vector2(100, 60));
		Levels.Wait(3 * Levels.frame);
	}

	[Fact]
	public void FacebookShareButtonLogsInThenPostsTheScreenshot()
	{
		GUIText text = ShareButton();
		var post = Assert.Single(Facebook.FB.requests);
		Assert.Equal(("me/photos", Facebook.HttpMethod.POST), (post.query, post.method));
		// These four bytes start the PNG signature that Texture2D.EncodeToPNG writes, so the
		// upload is the encoded screenshot.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, post.form.binaryData[0].contents.Take(4));
		Assert.StartsWith("Success Response:\nstored POST me/photos", text.text);
	}

	[Fact]
	public void FacebookShareButtonShowsACancelledLoginAndAnError()
	{
		Facebook.FB.playerCancelsLogin = true;
		GUIText text = ShareButton();
		Assert.Equal("Login cancelled by Player", text.text);
		// Without a network, the second tap is expected to give an error text and send no request.
		Application.internetReachability = NetworkReachability.NotReachable;
		TapShare();
		Assert.Equal("Error Response:\nNo network connection", text.text);
		Assert.Empty(Facebook.FB.requests);
	}

	[Fact]
	public void GameOverLayoutTryAgainLoadsTheStartScene()
	{
		Play();
		Control_layout layout = new GameObject("Layout").AddComponent<Control_layout>();
		layout.rx = 0.05f; layout.sx = 0.25f; layout.shx = 0.45f;
		layout.tx = 0.6f; layout.ty = 0.5f;
		// On the 800 by 480 screen, a click at (600, 280) is expected to hit try again and load
		// StartScene.
		Levels.Click(new Vector2(600, 280));
		Assert.Equal("StartScene", Application.loadedLevelName);
	}

	[Fact]
	public void VideoAdBridgeReachesTheAndroidActivity()
	{
		// Cleared so that only the bridge calls are compared, in order.
		Engine.asked.Clear();
		VunglePlugin.VungleInit("app", new GameObject("Receiver"));
		VunglePlugin.VungleShow();
		VunglePlugin.VungleShowIncentivized(true, "player");
		VunglePlugin.Toast("hello");
		VunglePlugin.SetSoundEnabled(false);
		// CallStatic answers default(bool), so no ad is ever reported as loaded.
		Assert.False(VunglePlugin.isAdAvailable());
		Assert.Equal(new[] { "Android ADInit(app, Receiver)", "Android ADShow()", "Android ADIncentivized(True, player)",
			"Android DoToast(hello)", "Android SetSound(False)", "Android isAdAvailable()" }, Engine.asked);
	}
}
