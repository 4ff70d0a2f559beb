/*
 * Plays the game through from Main as a player would, printing the image-effect values the game's
 * code has reached at each moment. It lives one memory, puts the cup down in the wrong zone and
 * then in its own, lives a second memory, and then places the photo and the book, waiting through
 * the fade to the end level. Show reads brightness as the red curve at 1 and the black level as
 * the curve at 0.
 */
using System;
using UnityEngine;

// Plays the game through, as a player would, and prints what the code computes.
public static class Program {
	public static void Main () {
		// The builder has to be in place before LoadFirstLevel, because every load calls it.
		Host.levelBuilder = level => {
			Console.WriteLine("level " + level + " loaded");
			Levels.Build(level);
		};
		Host.LoadFirstLevel();
		Player.Play(2);
		Show("the house has faded in");
		
		Memory(0);
		
		// A slip: the cup put down in the photo's zone first
		Grab(0);
		Player.PutDown(Levels.zones[1]);
		Player.Play(1);
		Show("the cup is in the photo's zone");
		Grab(0);
		Player.PutDown(Levels.zones[0]);
		Player.Play(8);
		Show("the cup is in its place");
		
		Memory(1);
		
		for (int i = 1; i < 3; i++) {
			Grab(i);
			Player.PutDown(Levels.zones[i]);
			Player.Play(8);
			Show("the " + Levels.grabables[i].identifier + " is in its place");
		}
		Player.Play(.8f);
		Show("fading to white");
		Player.Play(3);
		Show("the end");
	}
	
	// Looks at a memory object, clicks, and lives the memory through
	static void Memory (int i) {
		Vector3 at = Levels.memories[i].transform.position;
		Player.Look(at - new Vector3(1, 0, 1), at);
		Player.Play(.5f);
		// The rim's red value shows how far the half-second gaze has lit the memory up.
		Console.WriteLine("looking at memory " + i + ", rim " + Levels.memories[i].GetComponent<MeshRenderer>().material.GetVector("_RimColor").r.ToString("0.00"));
		Player.Click();
		Player.Play(3.2f);
		Show("in the memory");
		Player.Play(8);
		Show("back in the house");
	}
	
	static void Grab (int i) {
		Player.Grab(Levels.grabables[i]);
		foreach (GrabableObject grabable in Levels.grabables) {
			// An object counts as held while the camera is its parent.
			if (grabable.transform.parent == Levels.cameraTransform) {
				Console.WriteLine("holding the " + grabable.identifier);
			}
		}
	}
	
	static void Show (string moment) {
		ColorCorrectionCurves curves = Player.Curves();
		Console.WriteLine(moment + ": brightness " + curves.redChannel.Evaluate(1).ToString("0.00") + " (" + curves.redChannel.Evaluate(0).ToString("0.00") + " at black), saturation " + curves.saturation.ToString("0.00") + ", bloom " + Camera.main.GetComponent<Bloom>().bloomIntensity.ToString("0.00"));
	}
}
