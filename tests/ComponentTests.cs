/*
 * Places single game scripts on hand-built objects and checks them outside any scene: the save
 * file, the JSON data manager, the string helpers, the build preparer and the message sender. Each
 * test runs inside a Play, so files land in a fresh data folder and any engine error fails the
 * test when it is disposed.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// Adds T to a new object inside Engine.Build and then runs one frame, so Start has run before
	/// the test uses the component.
	/// </summary>
	static T Place<T>(string name = "Scripts_Reference") where T : Component
	{
		T component = null;
		Engine.Build(() => component = Build.Obj(name).AddComponent<T>());
		Engine.Frame();
		return component;
	}

	[Fact]
	public void SaveAndLoadCreatesTheFileWithDefaultsAndReadsBackWhatWasSaved()
	{
		using var play = new Play();
		save_and_load saves = Place<save_and_load>();
		Assert.True(File.Exists(Path.Combine(play.DataFolder, "break_fail_1.save")));
		Assert.Equal((2, 0, 5, ",1234", "M"), (saves.game_purchased, saves.coin_balance, saves.CP_active_scale_note_index, saves.major_chord_progression_database, saves.CP_active_scale_type));

		saves.save_data("coin_balance", 40);
		saves.save_data("CP_active_scale_type", 0, "m");
		// A second instance reads the file the first one wrote, so the values it returns prove a
		// round trip.
		saves = Place<save_and_load>();
		Assert.Equal(40, saves.load_data("coin_balance"));
		Assert.Equal("m", saves.load_data_string("CP_active_scale_type"));
		Assert.Equal(",234", saves.load_data_string("minor_chord_progression_database"));
		// Unknown keys give 0 and an empty string.
		Assert.Equal((0, ""), (saves.load_data("nothing"), saves.load_data_string("nothing")));
	}

	[Fact]
	public void DataManagerSavesPersistedDataAsJsonAndLoadsItAtTheNextStart()
	{
		using var play = new Play();
		// persistentData is static, so it is replaced before and after the test and no other test
		// sees these values.
		DataManager.persistentData = new PersistedData();
		Place<DataManager>("GSF_Home");
		DataManager.persistentData.controllerBridge = 1;
		DataManager.persistentData.gamepadButtonsMappedKeyCodes = new[] { KeyCode.JoystickButton3 };
		DataManager.save();
		Assert.Contains("\"controllerBridge\":1", File.ReadAllText(Path.Combine(play.DataFolder, "PersistedData.json")));

		DataManager.persistentData = new PersistedData();
		DataManager manager = Place<DataManager>("GSF_Home");
		Assert.Equal(KeyCode.JoystickButton3, DataManager.persistentData.gamepadButtonsMappedKeyCodes[0]);
		Assert.Same(DataManager.persistentData, manager.data);
		DataManager.persistentData = new PersistedData();
	}

	[Fact]
	public void StringUtilitiesCountConvertSplitAndCapitalise()
	{
		using var play = new Play();
		Place<SR>();
		string_utilities text = Place<string_utilities>("Utilities");
		// Counts separators: three commas in "a,bc,d," and two ";;" in "1;;2;;". The trailing
		// separator leaves no empty piece in the arrays checked below.
		Assert.Equal(3, text.find_no_of_slots("a,bc,d,", ","));
		Assert.Equal(2, text.find_no_of_slots("1;;2;;", ";;"));
		Assert.Equal(407, text.string_to_int("407"));
		Assert.Equal(new[] { "a", "bc", "d" }, text.string_to_string_array("a,bc,d,", ","));
		Assert.Equal(new[] { "1", "2" }, text.string_to_string_array("1;;2;;", ";;"));
		Assert.Equal("Hello World", text.all_first_letters_capital("hELLO wORLD"));
		Assert.Equal(("Solitaire", "X"), (text.first_letter_capital("solitaire"), text.first_letter_capital("x")));
	}

	[Fact]
	public void PrepareBuildNamesTheBuildAndListsTheScenesOfItsSwitches()
	{
		using var play = new Play();
		BinaryBuilder builder = Place<BinaryBuilder>("Builder");
		builder.home = builder.solitaire = builder.checkers = true;
		builder.prepareBuild();
		Assert.Equal("SoliCheckCBTest", builder.buildName);
		Assert.Equal(new[] { "Assets/scenes/home.unity", "Assets/scenes/solitaire.unity", "Assets/scenes/checkers.unity" }, builder.scenes);

		int finalInvokes = 0;
		builder.preFinalBuildInvokes.AddListener(() => finalInvokes++);
		builder.home = builder.checkers = false;
		builder.GearVR = builder.finalBuild = true;
		// With only solitaire and GearVR set for a final build, the name and path change, the
		// pre-final event fires once, and only the solitaire scene is listed.
		builder.prepareBuild();
		Assert.Equal(("SoliCheckGVR_Solitaire", "/finals", 1), (builder.buildName, builder.buildPath, finalInvokes));
		Assert.Equal(new[] { "Assets/scenes/solitaire.unity" }, builder.scenes);
	}

	[Fact]
	public void MessegeSenderSendsItsMessagesToItsObjectAndInvokesItsEvent()
	{
		using var play = new Play();
		MessegeSender sender = null;
		GM gm = null;
		Engine.Build(() =>
		{
			SR sr = Build.Obj("Scripts_Reference").AddComponent<SR>();
			gm = sr.GM = sr.gameObject.AddComponent<GM>();
			gm.videos = Build.Obj("Videos").transform;
			Build.Obj("Intro", gm.videos);
			Build.Obj("Cage", gm.videos).SetActive(false);
			gm.transition_plane = Build.Obj("Transition").AddComponent<tk2dTiledSprite>();
			gm.transition_plane.gameObject.SetActive(false);
			GameObject screen = Build.Obj("Screen");
			screen.AddComponent<CF>();
			sender = screen.AddComponent<MessegeSender>();
			sender.message = "BtnPlayCageVideo";
			sender.message1 = "HideSplashScreen";
			// invokeEv1 is observed through this listener, which fades in and so activates the
			// transition plane.
			sender.ev1.AddListener(() => gm.FadeIn(4));
		});
		Engine.Frame();

		sender.sendMsg();
		// BtnPlayCageVideo hides the first video object and shows the second.
		Assert.Equal((false, true), (gm.videos.GetChild(0).gameObject.activeSelf, gm.videos.GetChild(1).gameObject.activeSelf));
		// HideSplashScreen has no check of its own; it only has to raise no engine error.
		sender.sendMsg1();
		sender.invokeEv1();
		Assert.True(gm.transition_plane.gameObject.activeSelf);
	}
}
