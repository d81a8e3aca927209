/*
 * Runs each game component in a small scene of its own, through the Play base class: Host advances
 * frames or whole seconds, presses keys, resizes the screen, sends messages and registers assets,
 * and Printed holds the logged text that many asserts search. A test builds objects with Make or
 * AddComponent, sets their fields, steps time through Host, then checks transforms, fields or
 * logged lines. Some tests touch process-wide static state (TimeX.time, the Random seed,
 * FB.LoginError, AdController visibility). Where a test changes such a value, it sets it back at
 * its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The components that a scene holds, each run in a small scene of its own.</summary>
public class ComponentTests : Play
{
	/// <summary>
	/// Creates a new GameObject with the given name, adds one component of type T to it and returns
	/// that component, so a test can set the component's fields directly.
	/// </summary>
	static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	[Fact]
	public void TweensReachTheirTargetsAfterTheirDelayAndCallBack()
	{
		Transform moved = new GameObject("Moved").transform;
		int calls = 0;
		// The tween runs for 1 second after a 0.5 second delay. At 0.5 s the delay has only just
		// ended, so x is still 0. By 1.6 s the tween has ended on x = 4 and has called back once.
		moved.Animate(Velrevia_TweenConstants.Mode.LocalPosition, new Vector3(4, 0, 0), 1, 0.5f, false, new AnimationCurveXYZ(), Vector3.one, () => calls++);
		Host.Run(0.5f);
		Assert.Equal(0, moved.localPosition.x);
		Host.Run(1.1f);
		Assert.Equal((1, 4f), (calls, moved.localPosition.x));
		// Two tweens in different modes run on one transform at once. Both finish inside 0.6 s of
		// their 0.5 s length, which brings the call count to 3.
		moved.Animate(Velrevia_TweenConstants.Mode.GlobalPosition, new Vector3(1, 2, 3), 0.5f, 0, false, new AnimationCurveXYZ(), Vector3.one, () => calls++);
		moved.Animate(Velrevia_TweenConstants.Mode.LocalScale, new Vector3(2, 2, 2), 0.5f, 0, false, new AnimationCurveXYZ(), Vector3.one, () => calls++);
		Host.Run(0.6f);
		Assert.Equal((3, 3f, 2f), (calls, moved.position.z, moved.localScale.y));
	}

	[Fact]
	public void APingPongTweenRepeatsUntilAbortedAndNeverCallsBack()
	{
		// Finished tweens stay registered for the process, so this test draws other IDs.
		UnityEngine.Random.InitState(1);
		Transform moved = new GameObject("Moved").transform;
		bool called = false;
		// The true argument makes this a ping-pong tween. It runs back and forth and never
		// completes, so its callback must never fire.
		int id = moved.Animate(Velrevia_TweenConstants.Mode.LocalPosition, new Vector3(2, 0, 0), 1, 0, true, new AnimationCurveXYZ(), Vector3.one, () => called = true);
		var xs = new List<float>();
		for (int frame = 0; frame < 75; frame++, Host.Frame())
			xs.Add(moved.localPosition.x);
		Assert.Equal(2, xs.Max(), 2);
		// The largest sample reaches the target 2, but the last one is below 1. This shows the
		// tween went back toward its start instead of stopping at the target.
		Assert.True(xs[^1] < 1);
		// The tween is looked up by the ID that Animate returned. After an abort and one frame, x
		// must stay where it was for a further second.
		Velrevia_TweenController.GetAnimateControlFromID(id).Abort();
		Host.Frame();
		float x = moved.localPosition.x;
		Host.Run(1);
		Assert.Equal(x, moved.localPosition.x);
		Assert.False(called);
	}

	[Fact]
	public void FixCurvePinsTheEndsAndRefusesASingleKey()
	{
		// The keys start at times 0.2, 0.5 and 0.8. FixCurve must move the first key to (0, 0) and
		// the last to (1, 1), which lifts its value from 0.4 to 1, and must leave the middle key
		// at time 0.5.
		var curve = new AnimationCurve { keys = new[] { new Keyframe(0.2f, 0.5f), new Keyframe(0.5f, 0.7f), new Keyframe(0.8f, 0.4f) } };
		curve.FixCurve();
		Assert.Equal((0f, 0f, 0.5f, 1f, 1f), (curve.keys[0].time, curve.keys[0].value, curve.keys[1].time, curve.keys[2].time, curve.keys[2].value));
		// A curve with one key keeps that key at 0.3 unchanged, and FixCurve logs an error
		// instead.
		var single = new AnimationCurve { keys = new[] { new Keyframe(0.3f, 0.3f) } };
		single.FixCurve();
		Assert.Equal(0.3f, single.keys[0].time);
		Assert.Contains("FixCurve Error", Printed);
	}

	[Fact]
	public void WaitAndCallCallsAfterItsDelayAndNeverForZero()
	{
		int calls = 0;
		// The 0.5 s call has not fired by 0.45 s but has fired by 1.45 s. The zero-delay call
		// would add 10 if it fired, so a count of exactly 1 shows it never ran, and its warning is
		// in the log.
		VelreviaMethodInvoker.Instance.WaitAndCall(0.5f, () => calls++);
		VelreviaMethodInvoker.Instance.WaitAndCall(0, () => calls += 10);
		Host.Run(0.45f);
		Assert.Equal(0, calls);
		Host.Run(1);
		Assert.Equal(1, calls);
		Assert.Contains("Delay must be Greater than zero", Printed);
	}

	[Fact]
	public void ARecordingOfAPushedObjectBuildsASimplifiedClipThatFollowsIt()
	{
		Transform2Animation recorder = Make<Transform2Animation>("Name");
		// The first recorder samples on fixed time steps. The second, added below, keeps its
		// default interval and samples every frame, so one run yields both kinds of clip.
		recorder.currentRecordInterval = Transform2Animation.RecordInterval.FixedDeltaTime;
		recorder._recordList.Add(recorder.transform);
		recorder.gameObject.AddComponent<Rigidbody>();
		recorder.gameObject.AddComponent<ApplyForce>();
		// The second recorder is on the same object, so both recorders follow the same pushed
		// body.
		Transform2Animation everyFrame = recorder.gameObject.AddComponent<Transform2Animation>();
		everyFrame._recordList.Add(recorder.transform);
		everyFrame.StartRecording();
		Host.Frame();
		// Pressing S lets ApplyForce push the Rigidbody. The heights are then sampled once per
		// frame for 240 frames.
		Host.Key(KeyCode.S);
		var heights = new List<float>();
		for (int frame = 0; frame < 240; frame++, heights.Add(recorder.transform.localPosition.y))
			Host.Frame();
		recorder.StopRecording();
		recorder.BuildAnimationClip();
		AnimationCurve y = recorder.generatedAnimationClip.GetCurve("", "localPosition.y");
		// The simplified curve keeps only 3 to 20 keys, while the rise it records must peak
		// between 200 and 250.
		Assert.InRange(y.keys.Length, 3, 20);
		Assert.InRange(heights.Max(), 200, 250);
		everyFrame.BuildAnimationClip();
		AnimationCurve everyFrameY = everyFrame.generatedAnimationClip.GetCurve("", "localPosition.y");
		// Sample i is taken after loop frame i + 1, so it is compared with both curves at time (i
		// + 1) / 30. Each must match within 15 units.
		for (int frame = 0; frame < heights.Count; frame++)
		{
			Assert.Equal(heights[frame], y.Evaluate((frame + 1) / 30f), 15f);
			Assert.Equal(heights[frame], everyFrameY.Evaluate((frame + 1) / 30f), 15f);
		}
	}

	[Fact]
	public void ItemsAreEquippedAttachedAndSwappedBetweenSlots()
	{
		// The model is registered as an asset. Equipping the item must then instantiate it, and
		// its copy is named with the "(Clone)" suffix.
		GameObject model = Host.Asset(new GameObject("SwordModel"));
		Make<InvDatabase>("Items").items.Add(new InvBaseItem { id = 7, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = model });
		EquipItems hero = Make<EquipItems>("Hero");
		// ID 7 is in the database and ID 99 is not. The unknown ID must be logged and skipped
		// while the sword is still equipped.
		hero.itemIDs = new[] { 7, 99 };
		InvAttachmentPoint hand = Make<InvAttachmentPoint>("Hand");
		hand.slot = InvBaseItem.Slot.Weapon;
		// The attachment point is parented under the hero before the first frame. That frame must
		// give the hero an InvEquipment and put the sword model on the hand as its first child.
		hand.transform.parent = hero.transform;
		Host.Frame();
		InvEquipment equipment = hand.transform.parent.GetComponent<InvEquipment>();
		Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Contains("Can't resolve the item ID of 99", Printed);
		Assert.Equal("SwordModel(Clone)", hand.transform.GetChild(0).name);

		UIEquipmentSlot weaponSlot = Make<UIEquipmentSlot>("WeaponSlot");
		(weaponSlot.equipment, weaponSlot.slot, weaponSlot.label) = (equipment, InvBaseItem.Slot.Weapon, weaponSlot.gameObject.AddComponent<UILabel>());
		UIStorageSlot bagSlot = Make<UIStorageSlot>("BagSlot");
		(bagSlot.storage, bagSlot.label) = (bagSlot.gameObject.AddComponent<UIItemStorage>(), bagSlot.gameObject.AddComponent<UILabel>());
		// A click on the weapon slot takes up the sword, and a click on the bag slot drops it into
		// storage. After that the weapon label is empty, the hand holds no model, and the bag
		// label ends in the item name.
		weaponSlot.SendMessage("OnClick");
		bagSlot.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal(("", 0), (weaponSlot.label.text, hand.transform.childCount));
		Assert.EndsWith(" Sword", bagSlot.label.text);

		// EquipRandomItem on the hero equips a random database item when clicked. The database
		// holds only item 7, so the weapon must be item 7.
		hand.transform.parent.gameObject.AddComponent<EquipRandomItem>().equipment = equipment;
		hand.transform.parent.SendMessage("OnClick");
		Assert.Equal(7, equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.id);
	}

	[Fact]
	public void AMirrorCopyFollowsReflectedAcrossTheGround()
	{
		// The first frame creates the mirror copy, and the second moves it after the tree. A tree
		// at (1, 2, 3) gives a copy at (1, -2, 3) with y scale -1.
		GameObject tree = Make<MirrorController>("Tree").gameObject;
		Host.Frame();
		tree.transform.position = new Vector3(1, 2, 3);
		Host.Frame();
		GameObject mirror = GameObject.Find("Tree(Clone)");
		Assert.Equal((1f, -2f, 3f, -1f), (mirror.transform.position.x, mirror.transform.position.y, mirror.transform.position.z, mirror.transform.localScale.y));
		// The copy carries no MirrorController, and no error is logged.
		Assert.Null(mirror.GetComponent<MirrorController>());
		Assert.DoesNotContain("Error", Printed);
	}

	[Fact]
	public void SpinAndColliderRunOnlyWhileSeenAndTheSpinFreezesWithTimeX()
	{
		Make<Camera>("Eye");
		RotationGeneric spinner = Make<RotationGeneric>("Spinner");
		spinner.directionWithSpeed = new Vector3(0, 90, 0);
		spinner.gameObject.AddComponent<Renderer>();
		spinner.gameObject.AddComponent<Collider>();
		spinner.gameObject.AddComponent<ColliderToggle>();
		spinner.gameObject.AddComponent<TimeX>();
		// The camera sits at its default place, and the spinner is 10 units behind it on z.
		// Unseen, the spinner does not turn and its collider is off.
		spinner.transform.position = new Vector3(0, 0, -10);
		Host.Run(1);
		Assert.Equal((0f, false), (spinner.transform.eulerAngles.y, spinner.collider.enabled));
		spinner.transform.position = new Vector3(0, 0, 10);
		// Moved 10 units in front, it becomes seen. One second at 90 degrees per second on y gives
		// about 90, and its collider is turned on.
		Host.Run(1);
		Assert.InRange(spinner.transform.eulerAngles.y, 85, 91);
		Assert.True(spinner.collider.enabled);
		// Slot 1 of TimeX.time at 0 freezes the spin at its last angle. The slot is reset to 1
		// afterwards because the array is static and shared with other tests.
		TimeX.time[1] = 0;
		Host.Run(1);
		Assert.InRange(spinner.transform.eulerAngles.y, 85, 91);
		TimeX.time[1] = 1;
	}

	[Fact]
	public void PositionButtonOcclusionCullingAndFindCameras()
	{
		Host.Resize(450, 800);
		PositionButton button = Make<PositionButton>("Button");
		button.doScale = true;
		Camera culled = Make<DisableOcclusionCulling>("Culled").gameObject.AddComponent<Camera>();
		FindCameras finder = Make<FindCameras>("Finder");
		finder.execute = true;
		Host.Frame();
		// On a 450 by 800 screen, a scaling PositionButton must end at x scale 0.75. The camera
		// with DisableOcclusionCulling has its culling turned off after one frame.
		Assert.Equal(0.75f, button.transform.localScale.x, 3);
		Assert.False(culled.useOcclusionCulling);
		// FindCameras collects nothing on a frame. It fills cams only when OnDrawGizmos is sent,
		// then clears its execute flag.
		Assert.Empty(finder.cams);
		Host.Send("OnDrawGizmos", null);
		Assert.Equal((1, false), (finder.cams.Length, finder.execute));
	}

	[Fact]
	public void UIViewportSetsItsCameraFromTwoMarkers()
	{
		Host.Resize(1000, 1000);
		Camera source = Make<Camera>("Source");
		(source.orthographic, source.orthographicSize) = (true, 5);
		UIViewport viewport = Make<UIViewport>("View");
		viewport.gameObject.AddComponent<Camera>();
		(viewport.sourceCamera, viewport.fullSize) = (source, 10);
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-4, 0, 5);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(-2, -3, 5);
		Host.Frame();
		Rect rect = viewport.camera.rect;
		// The orthographic size 5 on a 1000 by 1000 screen spans world x and y from -5 to 5 about
		// the source at the origin. The marker x values -4 and -2 map to 0.1 and 0.3, giving width
		// 0.2. The y values 0 and -3 map to 0.5 and 0.2, giving y 0.2 and height 0.3. The new size
		// is fullSize 10 times 0.3, which is 3.
		Assert.Equal((0.1, 0.2, 0.2, 0.3, 3.0), (Math.Round(rect.x, 3), Math.Round(rect.y, 3), Math.Round(rect.width, 3), Math.Round(rect.height, 3), Math.Round(viewport.camera.orthographicSize, 3)));
	}

	[Fact]
	public void TheTestTextureComesBackAtAQuarterOfEachSide()
	{
		TestTexture2dx quad = Make<TestTexture2dx>("Quad");
		quad.gameObject.AddComponent<Renderer>().sharedMaterial = new Material();
		Host.Frame();
		// After one frame the material's main texture must be 64 by 64.
		Assert.Equal((64, 64), (quad.renderer.sharedMaterial.mainTexture.width, quad.renderer.sharedMaterial.mainTexture.height));
	}

	[Fact]
	public void TheSplashLevelLoadsAfterHalfASecond()
	{
		Make<Load_SelsarenSplash1>("Splash");
		// The level load must not be logged by 0.45 s, and must be logged by 0.55 s.
		Host.Run(0.45f);
		Assert.DoesNotContain("Load level", Printed);
		Host.Run(0.1f);
		Assert.Contains("Load level: SelsarenSplash_1", Printed);
	}

	[Fact]
	public void QuoteLinesBecomeTextAndAColouredAuthor()
	{
		Assert.Equal("Be brave\n[FCAF18]Someone[-]", new GameOverGroup.QuoteList("Be brave\u0002Someone\n").GetRandom());
	}

	[Fact]
	public void TimeXSetsItsSlotsTo1()
	{
		// Slot 5 is zeroed first, so the check shows that the new TimeX's first frame sets every
		// slot, this one included, back to 1.
		TimeX.time[5] = 0;
		Make<TimeX>("Time");
		Host.Frame();
		Assert.All(TimeX.time, slot => Assert.Equal(1, slot));
	}

	[Fact]
	public void IsFirstRunIsTrueOnceThenFalse()
	{
		// The first call in the process returns true and the next returns false.
		Assert.True(GooglePlayGameServicesManager.isFirstRun());
		Assert.False(GooglePlayGameServicesManager.isFirstRun());
	}

	[Fact]
	public void FileXWritesAndReadsBackBytes()
	{
		// Bytes written to a file in the temp folder must read back unchanged, and Exist must
		// report false for a path that was never written.
		string path = Path.Combine(Path.GetTempPath(), "filex-test.bin");
		FileX.WriteAllBytes(path, new byte[] { 1, 2, 3 });
		Assert.True(FileX.Exist(path));
		Assert.Equal(new byte[] { 1, 2, 3 }, FileX.ReadAllBytes(path));
		Assert.False(FileX.Exist(path + ".missing"));
	}

	[Fact]
	public void PlayGamesManagerSignsInSubmitsAndShowsTheBoard()
	{
		Make<DebugX>("Debug");
		GooglePlayGameServicesManager manager = Make<GooglePlayGameServicesManager>("PlayGames");
		(manager.ScoreLeaderBoardId, manager.GemsLeaderBoardId) = ("Score", "Gems");
		// One frame signs in. The submit calls and ShowLeaderBoard then log each board's result,
		// and the best score shown is 300.
		Host.Frame();
		Assert.True(GooglePlayGameServicesManager.isSignedIn);
		manager.SubmitHighScore(300);
		manager.SubmitHighGems(12);
		manager.ShowLeaderBoard();
		Assert.Contains("Score : True", Printed);
		Assert.Contains("Gems : True", Printed);
		Assert.Contains("leaderboard Score, your best 300", Printed);
	}

	[Fact]
	public void ScoresAreUploadedOnlyOnceSignedIn()
	{
		CrossPlatformLeaderBoard board = Make<CrossPlatformLeaderBoard>("Board");
		// Before the first frame the board is not signed in, and this upload logs nothing.
		board.UploadScore(10, "HighScore");
		Assert.DoesNotContain("submitted", Printed);
		Host.Frame();
		board.UploadScore(20, "HighScore");
		board.UploadScore(15, "HighScore");
		// After sign-in both scores upload. The line for 15 reports the best as 20, so a lower
		// score does not replace the higher one.
		Assert.Contains("15 submitted to HighScore, best 20", Printed);
	}

	[Fact]
	public void FacebookHandlerCallsBackOnlyOnASuccessfulLogin()
	{
		FacebookHandleNew facebook = Make<FacebookHandleNew>("Facebook");
		int inits = 0, logins = 0;
		facebook.onFbInit = () => inits++;
		facebook.onLoggedIn = () => logins++;
		Host.Frame();
		// The init callback fires once, on the first frame.
		Assert.Equal(1, inits);
		// With a login error set, neither the onLoggedIn handler nor the callback passed to Login
		// runs, and the handler stays logged out. The error is cleared at once because FB is
		// static.
		FB.LoginError = "cancelled";
		facebook.Login(() => logins++);
		Assert.Equal((0, false), (logins, facebook.isLoggedIn));
		FB.LoginError = null;
		facebook.Login(() => logins++);
		// A successful login runs both the onLoggedIn handler and the passed callback, which makes
		// the count 2.
		Assert.Equal((2, true), (logins, facebook.isLoggedIn));
		facebook.LogOut();
		Assert.False(facebook.isLoggedIn);
	}

	[Fact]
	public void TheIOSLoaderHandsOnTheIOSComponent()
	{
		Make<Facebook.IOSFacebookLoader>("Loader");
		Host.Frame();
		// After a frame the loader has made FB.facebook an IOSFacebook component.
		Assert.IsType<Facebook.IOSFacebook>(FB.facebook);
	}

	[Fact]
	public void AdControllerKeepsOneBannerThatShowsAndHides()
	{
		Make<AdController>("Ads").adLoc = AdController.AdLocation.TOP;
		AdController copy = Make<AdController>("MoreAds");
		Host.Frame();
		Host.Frame();
		// After two frames the second AdController has been destroyed, so it compares as false.
		// The first made the banner at the top.
		Assert.False(copy);
		Assert.Contains("SMART_BANNER banner made at the top", Printed);
		Assert.True(AdController.isVisible);
		// ShowAds switches the static isVisible flag both ways.
		AdController.ShowAds(false);
		Assert.False(AdController.isVisible);
		AdController.ShowAds(true);
		Assert.True(AdController.isVisible);
	}
}
