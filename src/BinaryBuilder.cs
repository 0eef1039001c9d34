/*
 * Prepares build settings for a packaging step. prepareBuild fires the configured pre-build
 * events, composes buildName from the platform and game flags, and fills scenes with the asset
 * paths of the enabled games. It adds "/finals" to buildPath when finalBuild is set. Call
 * prepareBuild before reading buildName, buildPath or scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

public class BinaryBuilder : MonoBehaviour
{
	public bool home;
	public bool solitaire;
	public bool  checkers;

	public bool GearVR;

	[Space(10)]
	public UnityEvent preBuildInvokes;

	public bool finalBuild;
	public UnityEvent preFinalBuildInvokes;

	public string GameName;
	public string gamePackageName;

	public int BuildNumber;

	[HideInInspector]
	public string[] scenes = new string[0];
	[HideInInspector]
	public string buildPath = string.Empty;
	[HideInInspector]
	public string buildName = "build";
	[HideInInspector]
	public string buildExt = "apk";

	List<string> scenesList = new List<string> ();


	public void prepareBuild ()
	{
		if (preBuildInvokes != null)
			preBuildInvokes.Invoke ();

		if (finalBuild) {
			preFinalBuildInvokes.Invoke ();
			buildPath += "/finals";
		}

		// The suffixes are added in a fixed order. GearVR with only solitaire, not final, gives
		// SoliCheckGVR_SolitaireTest. With home set, the game suffixes are skipped, so home with
		// checkers, final, gives SoliCheckCB.
		buildName = "SoliCheck";
		buildName += GearVR ? "GVR" : "CB";
		if (!home) {
			if (solitaire) {
				buildName += "_Solitaire";
			}
			if (checkers) {
				buildName += "_Checkers";
			}
		}
		if (!finalBuild)
			buildName += "Test";

		// The list is cleared first so that repeated calls rebuild scenes from the current flags.
		// The home scene, when enabled, is always first.
		scenesList.Clear ();

		if (home)
			scenesList.Add ("Assets/scenes/home.unity");
		if (solitaire)
			scenesList.Add ("Assets/scenes/solitaire.unity");
		if (checkers)
			scenesList.Add ("Assets/scenes/checkers.unity");
		scenes = scenesList.ToArray ();

	}
}
