/*
 * xUnit tests that play the example's levels through the stub host and check moods, fades,
 * grabbing, placing and level loads. The host, levels and screen all live in static state, so
 * parallel runs are turned off and each test starts again from level 0. After the constructor's
 * first frame, the house has already been loaded. Timed waits use the presets' own transition
 * durations. Float checks compare to one decimal place, since a fade lands between frames.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from a fresh first level, on the example's levels, as its player does.
public class GameTests {
	ImageEffectPresets presets;
	
	public GameTests () {
		// The cursor lock is static and would leak from the test before, so it is cleared to let
		// the start test see the lock being set again.
		Screen.lockCursor = false;
		Host.levelBuilder = Levels.Build;
		Host.LoadFirstLevel();
		presets = ImageEffectPresets.Instance;
		// This frame runs the Start methods, and the load of level 1 that level 0 asks for happens
		// at the frame's end.
		Host.Frame(Player.frameTime);
	}
	
	static float Brightness () {
		return Player.Curves().redChannel.Evaluate(1);
	}
	
	static float Rim (Component component) {
		return component.GetComponent<MeshRenderer>().material.GetVector("_RimColor").r;
	}
	
	static void Look (Component target, Vector3 from) {
		Player.Look(target.transform.position + from, target.transform.position);
	}
	
	// From black and silent to the preset and full volume
	void AssertFadesIn (EffectPreset preset) {
		// The camera's own source, added by the level builder for the house and the memories.
		AudioSource audio = Levels.cameraTransform.GetComponent<AudioSource>();
		// One frame into the level, the fade should still sit at black and silence.
		Host.Frame(Player.frameTime);
		Assert.Equal(0, Brightness());
		Assert.Equal(0, audio.volume);
		Player.Play(presets.levelTransitionDuration);
		Assert.Equal(preset.brightness, Brightness(), 1);
		Assert.Equal(1, audio.volume, 1);
	}
	
	[Fact]
	public void StartLoadsTheHouseInTheStartMood () {
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Screen.lockCursor);
		Assert.Equal(presets.husbandStart.saturation, Player.Curves().saturation);
		Assert.Equal(presets.husbandStart.bloomIntensity, Camera.main.GetComponent<Bloom>().bloomIntensity);
	}
	
	[Fact]
	public void TheHouseFadesIn () {
		AssertFadesIn(presets.husbandStart);
	}
	
	[Fact]
	public void WhatIsLookedAtLightsUpAndFadesBack () {
		foreach (Component target in new Component[] { Levels.grabables[0], Levels.memories[0] }) {
			// From one unit in front of the target on the z axis, looking at it.
			Look(target, new Vector3(0, 0, -1));
			Player.Play(.5f);
			float rim = Rim(target);
			Player.Play(.5f);
			Assert.True(Rim(target) > rim);
			
			// The targets lie at larger z than the camera, so facing -z turns the gaze fully away
			// and lets the highlight fade.
			Levels.cameraTransform.forward = new Vector3(0, 0, -1);
			Player.Play(target.GetComponent<Highlightable>().fadeDuration + .1f);
			Assert.Equal(0, Rim(target));
		}
	}
	
	[Fact]
	public void AClickGrabsWhatIsLookedAtAndTheNextPutsItDown () {
		GrabableObject cup = Levels.grabables[0];
		Player.Grab(cup);
		Assert.True(cup.rigidbody.isKinematic);
		Assert.Same(Levels.cameraTransform, cup.transform.parent);
		// Both positions are relative to the camera, and a squared distance under .01 means the
		// cup came within .1 of the hold point.
		Vector3 offset = cup.transform.localPosition - Levels.cameraTransform.GetComponent<GrabObject>().objectTargetPosition.localPosition;
		Assert.True(Vector3.Dot(offset, offset) < .01f);
		
		Player.Click();
		Assert.False(cup.rigidbody.isKinematic);
		Assert.Null(cup.transform.parent);
	}
	
	[Fact]
	public void WhatIsTooFarOrOutOfTheMaskIsNotGrabbed () {
		GrabableObject cup = Levels.grabables[0];
		// Three units back is too far, so the click must leave the cup where it is.
		Look(cup, new Vector3(0, 0, -3));
		Player.Click();
		Assert.Null(cup.transform.parent);
		
		// On the zone layer the grab mask skips the cup, even from the usual grab distance.
		cup.gameObject.layer = Levels.zoneLayer;
		Player.Grab(cup);
		Assert.Null(cup.transform.parent);
	}
	
	[Fact]
	public void OnlyTheRightObjectRestingInItsZoneIsCounted () {
		GrabableObject cup = Levels.grabables[0];
		Player.Grab(cup);
		Player.PutDown(Levels.zones[1]);
		Player.Play(1);
		Assert.Equal(presets.husbandStart.saturation, Player.Curves().saturation);
		
		// Over its zone, then taken out before it rests
		Player.Grab(cup);
		// The camera sits at (0, 0, -2.6), so the cup held .6 ahead lands at (0, 0, -2) inside
		// zone 0.
		Look(Levels.zones[0], new Vector3(0, 0, -.6f));
		Player.Play(.5f);
		// Now the camera is at (0, 0, -1) and the cup at about (0, 0, -.4), 1.6 from the zone's
		// center, past the .5 reach of the two spheres.
		Look(Levels.zones[0], new Vector3(0, 0, 1));
		Player.Click();
		Player.Play(1);
		Assert.Equal(presets.husbandStart.saturation, Player.Curves().saturation);
		
		Player.Grab(cup);
		Player.PutDown(Levels.zones[0]);
		// Saturation should already be rising a tenth of a second after the cup is put down.
		Player.Play(.1f);
		Assert.True(Player.Curves().saturation > presets.husbandStart.saturation);
	}
	
	[Fact]
	public void EachObjectInPlaceRaisesTheMoodAndTheThirdEndsTheGame () {
		EffectPreset[] moods = { presets.husbandAfterOne, presets.husbandAfterTwo, presets.husbandEnd };
		for (int i = 0; i < 3; i++) {
			Player.Grab(Levels.grabables[i]);
			Player.PutDown(Levels.zones[i]);
			Player.Play(presets.moodTransitionDuration);
			Assert.Equal(moods[i].brightness, Brightness(), 1);
			Assert.Equal(moods[i].saturation, Player.Curves().saturation, 1);
		}
		Player.Play(presets.levelTransitionDuration);
		// The red curve at 0 reaching 1 means even black is drawn white.
		Assert.Equal(1, Player.Curves().redChannel.Evaluate(0), 1);
		// Gives the end game's level load a few more frames to happen.
		Player.Play(.2f);
		Assert.Equal(5, Application.loadedLevel);
	}
	
	[Fact]
	public void TheHouseReloadsInTheMoodReachedAndCountsAnObjectOnce () {
		for (int i = 0; i < 2; i++) {
			Player.Grab(Levels.grabables[0]);
			Player.PutDown(Levels.zones[0]);
			Player.Play(presets.moodTransitionDuration);
			
			// As a memory ends
			Application.LoadLevel(1);
			Player.Play(.1f);
			Assert.Equal(presets.husbandAfterOne.saturation, Player.Curves().saturation);
		}
	}
	
	[Fact]
	public void ClickingAMemoryFadesOutAndLoadsIt () {
		MemoryObject dog = Levels.memories[0];
		Player.Play(presets.levelTransitionDuration);
		Look(dog, new Vector3(0, 0, -1));
		Player.Click();
		// Stops a few frames short of the transition's end, so the memory level has not loaded
		// yet.
		Player.Play(presets.levelTransitionDuration - .06f);
		Assert.Equal(0, Brightness(), 1);
		Assert.Equal(0, dog.GetComponent<AudioSource>().volume, 1);
		
		Player.Play(.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(presets.dog.saturation, Player.Curves().saturation);
	}
	
	[Fact]
	public void AMemoryFadesInHoldsFadesOutAndReturnsToTheHouse () {
		// The load is only requested here and happens at the end of the next frame.
		Application.LoadLevel(2);
		Host.Frame(Player.frameTime);
		AssertFadesIn(presets.dog);
		
		float transition = presets.levelTransitionDuration;
		// The memory's length minus the fade in and the fade out is the time it holds at its mood.
		Player.Play(Levels.cameraTransform.GetComponent<InMemoryFade>().memorySequenceDuration - 2 * transition);
		Assert.Equal(presets.dog.brightness, Brightness(), 1);
		Player.Play(transition - .06f);
		Assert.Equal(0, Brightness(), 1);
		
		Player.Play(.1f);
		Assert.Equal(1, Application.loadedLevel);
	}
	
	[Fact]
	public void TheEndFadesFromWhiteToTheMood () {
		Application.LoadLevel(5);
		// About two frames: the first loads level 5, and the second is the first frame inside it,
		// drawn white.
		Player.Play(.04f);
		Assert.Equal(1, Player.Curves().redChannel.Evaluate(0));
		Player.Play(presets.levelTransitionDuration);
		Assert.Equal(presets.husbandStart.brightness, Brightness(), 1);
	}
	
	[Fact]
	public void AClickInsideTheScreenLocksTheCursorAgain () {
		Screen.width = 800;
		Screen.height = 600;
		Screen.lockCursor = false;
		Levels.cameraTransform.forward = new Vector3(0, 0, -1);
		// An x of 900 lies past the 800-pixel width, so this click is outside the screen.
		Input.mousePosition = new Vector2(900, 300);
		Player.Click();
		Assert.False(Screen.lockCursor);
		
		Input.mousePosition = new Vector2(400, 300);
		Player.Click();
		Assert.True(Screen.lockCursor);
	}
}
