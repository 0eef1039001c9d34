/*
 * Runs the visual-effect scripts frame by frame and checks what they leave on their transforms and
 * sprites. Each test builds its objects in Engine.Build, runs a first frame so Start has run, and
 * then advances time with Engine.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// Builds two groups of four hidden star sprites under the burst, with red and green to choose
	/// from; a group is picked by child index.
	/// </summary>
	static starBurst Stars()
	{
		starBurst burst = null;
		Engine.Build(() =>
		{
			burst = Build.Obj("StarBurst").AddComponent<starBurst>();
			burst.colors = new[] { Color.red, Color.green };
			for (int group = 0; group < 2; group++)
			{
				Transform parent = Build.Obj("Group" + group, burst.transform).transform;
				for (int i = 0; i < 4; i++) Build.Sprite("Star", parent, "star").gameObject.SetActive(false);
			}
		});
		Engine.Frame();
		return burst;
	}

	static bool[] Shown(starBurst burst, int group)
	{
		return Enumerable.Range(0, 4).Select(i => burst.transform.GetChild(group).GetChild(i).gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void StarBurstShowsColouredStarsForALifeAndStopHidesThem()
	{
		using var play = new Play();
		starBurst burst = Stars();
		burst.burst(0, new Vector3(1, 2, 0));
		Assert.Equal(new Vector3(1, 2, 0), burst.transform.GetChild(0).localPosition);
		// The stars are shown at 0.7 seconds and hidden again by 2.5 seconds.
		Engine.Run(0.7f);
		Assert.All(Shown(burst, 0), Assert.True);
		Assert.All(burst.transform.GetChild(0).GetComponentsInChildren<tk2dSprite>(), s => Assert.Contains(s.color, burst.colors));
		Engine.Run(1.8f);
		Assert.All(Shown(burst, 0), Assert.False);

		burst.gameOverBurst(Vector3.zero);
		Engine.Run(2);
		// The game-over burst still shows stars after 2 seconds, until stop hides them.
		Assert.Contains(true, Shown(burst, 0));
		burst.stop();
		Engine.Run(2);
		Assert.All(Shown(burst, 0), Assert.False);
	}

	[Fact]
	public void FishSwimsAroundItsPivotTurningUntilDisabled()
	{
		using var play = new Play();
		fish swimmer = null;
		Engine.Build(() =>
		{
			swimmer = Build.Obj("Aquarium").AddComponent<fish>();
			swimmer.fishTransform = Build.Obj("Fish", null, 0, 0, 0).transform;
			swimmer.pivotPoint = Build.Obj("Pivot").transform;
			swimmer.maxSpeed = 100;
		});
		var angles = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < 120; i++)
		{
			Engine.Frame();
			Vector3 p = swimmer.fishTransform.position;
			// The fish stays within 0.2 in x and 0.7 in z of the pivot at the origin; the 1e-4
			// allows for float rounding.
			Assert.True(Mathf.Abs(p.x) <= 0.2f + 1e-4f && Mathf.Abs(p.z) <= 0.7f + 1e-4f, p.ToString());
			angles.Add(swimmer.fishTransform.localEulerAngles.y);
		}
		// More than five distinct yaw angles over 120 frames show that the fish keeps turning.
		Assert.True(angles.Count > 5);

		swimmer.enabled = false;
		Vector3 stopped = swimmer.fishTransform.position;
		Engine.Run(1);
		Assert.Equal(stopped, swimmer.fishTransform.position);
	}

	[Fact]
	public void GmFadesTheTransitionPlaneInAndOutThenHidesIt()
	{
		using var play = new Play();
		GM gm = null;
		Engine.Build(() =>
		{
			gm = Build.Obj("Scripts_Reference").AddComponent<SR>().gameObject.AddComponent<GM>();
			gm.transition_plane = Build.Obj("Transition").AddComponent<tk2dTiledSprite>();
			gm.transition_plane.gameObject.SetActive(false);
		});
		Engine.Frame();

		// FadeIn(4) shows the plane at once and brings alpha to at least 1 by 0.3 seconds.
		// FadeOut(4) brings it to 0 within 0.3 seconds and then deactivates the plane.
		gm.FadeIn(4);
		Assert.True(gm.transition_plane.gameObject.activeSelf);
		Engine.Run(0.1f);
		Assert.InRange(gm.transition_plane.color.a, 0.2f, 0.8f);
		Engine.Run(0.2f);
		Assert.True(gm.transition_plane.color.a >= 1);

		gm.FadeOut(4);
		Engine.Run(0.3f);
		Assert.True(gm.transition_plane.color.a <= 0);
		Assert.False(gm.transition_plane.gameObject.activeSelf);
	}

	[Fact]
	public void CameraComesCloseOnACollisionAndBacksOffAfterwards()
	{
		using var play = new Play();
		multi_functional cam = null;
		Engine.Build(() =>
		{
			Build.Obj("Scripts_Reference").AddComponent<SR>();
			Transform rig = Build.Obj("CameraRig", null, 0, 0, -3).transform;
			cam = Build.Obj("CameraBoom", rig, 0, 0, -4).AddComponent<multi_functional>();
			Build.Obj("Lens", cam.transform);
		});
		Engine.Frame();

		// A collision moves the boom from -4 to -3.8 within 3 seconds while the rig stays at -3.
		// After 1.2 seconds more the rig is at -2.9 and the lens is stretched to 1.1 in z.
		cam.SendMessage("OnCollisionEnter", new Collision());
		Engine.Run(3);
		Assert.Equal(-3.8f, cam.transform.localPosition.z, 3);
		Assert.Equal(-3, cam.transform.parent.localPosition.z, 3);
		Engine.Run(1.2f);
		Assert.Equal(-2.9f, cam.transform.parent.localPosition.z, 3);
		Assert.Equal(1.1f, cam.transform.GetChild(0).localScale.z, 3);

		// OnTriggerStay adds another 0.1 to both values at once, with no frame run.
		cam.SendMessage("OnTriggerStay");
		Assert.Equal(-2.8f, cam.transform.parent.localPosition.z, 3);
		Assert.Equal(1.2f, cam.transform.GetChild(0).localScale.z, 3);
	}

	[Fact]
	public void VarsSetsTheForestAnimationSpeed()
	{
		using var play = new Play();
		Animation forest = null;
		Engine.Build(() =>
		{
			forest = Build.Obj("Forest").AddComponent<Animation>();
			forest.AddClip(new AnimationClip(), "forest");
			forest.gameObject.AddComponent<vars>().float_var_1 = 0.25f;
		});
		Engine.Frame();
		Assert.Equal(0.25f, forest["forest"].speed);
	}
}
