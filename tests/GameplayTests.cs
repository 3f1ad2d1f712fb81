/*
 * Runs the gameplay level that Program.Build makes, checking the loader, gearbox, meter, minimap
 * and lightning bolt frame by frame. xUnit makes a new instance per test, so the constructor
 * reloads Gameplay each time, Engine.Load destroys the previous test's objects and Program's
 * fields point at fresh ones. Static state such as Level, PlayerPrefs and Time.time carries over
 * between tests. Awake and OnEnable run inside AddComponent, while Start waits for the first
 * Engine.Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;
using Xunit;

/// <summary>
/// The gameplay level as the start builds it, run frame by frame.
/// </summary>
public class GameplayTests
{
	public GameplayTests()
	{
		Engine.build_level = Program.Build;
		Application.LoadLevel("Gameplay");
	}

	[Fact]
	public void Loader_loads_the_level_prefabs_and_vegetation_then_reloads_for_the_map()
	{
		MainLoader loader = Program.loader;
		// No frame has run, so these lists come from what AddComponent ran on the loader.
		Assert.Equal(("terrain,roads,buildings", "pine,oak,bush", true), (Program.Names(loader.prefabs), Program.Names(loader.vegPrefabs), loader.done));
		Level.map = 3;
		loader.Reload();
		Assert.Equal(("terrain,roads,landfill", true), (Program.Names(loader.prefabs), loader.done));
		Level.map = 0;
		loader.Reload();
		Assert.Equal("terrain,roads,quarry", Program.Names(loader.prefabs));
	}

	[Fact]
	public void Gearbox_commits_a_shift_after_the_delay_and_reports_it()
	{
		ManualGearboxNGUI gearbox = Program.gearbox;
		List<int> received = new List<int>();
		gearbox.onGearbox.Add(new EventDelegate(() => received.Add(ManualGearboxNGUI.current.parameterGear)));
		Engine.Frame(0.6f);
		Engine.Frame(0.02f, KeyCode.R);
		Assert.Equal(1, gearbox.GetGear());
		// A second R 0.02 s later still reads 1; the next gear appears after a 0.5 s frame, and
		// each commit is reported once.
		Engine.Frame(0.02f, KeyCode.R);
		Assert.Equal(1, gearbox.GetGear());
		Engine.Frame(0.5f);
		Assert.Equal(2, gearbox.GetGear());
		Assert.Equal(new[] { 1, 2 }, received);
		// The press lands on gear3's marker at (0, 1, 0) and is released with OnPress(false).
		UICamera.lastWorldPosition = gearbox.gear3.position;
		gearbox.gameObject.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		Engine.Frame(0.6f);
		Assert.Equal(3, gearbox.GetGear());
		Assert.False(gearbox.SetGear(5));
		// With the listeners cleared, the shift from F goes unreported, so received keeps 1, 2, 3.
		gearbox.onGearbox.Clear();
		Engine.Frame(0.6f, KeyCode.F);
		Assert.Equal((2, 2, 3), (gearbox.GetGear(), gearbox.parameterGear, received.Count));
	}

	[Fact]
	public void Meter_turns_the_arrow_smoothly_and_clamps_to_its_range()
	{
		MeterNGUI meter = Program.meter;
		Engine.Frame(0.02f);
		meter.SetValue(0.5f);
		Engine.Frame(0.1f);
		// Full travel is 180 degrees, so 0.5 ends at 90; 60 after one 0.1 s frame is two thirds of
		// the way.
		Assert.Equal(60.0, meter.arrow.eulerAngles.z, 1);
		Engine.Frame(0.1f);
		Assert.Equal((0.5, 90.0), (System.Math.Round(meter.GetValue(), 3), System.Math.Round(meter.arrow.eulerAngles.z, 1)));
		meter.SetValue(3f);
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		Assert.Equal((1f, 180.0), (meter.GetValue(), System.Math.Round(meter.arrow.eulerAngles.z, 1)));
		meter.SetValue(-1f);
		for (int frame = 0; frame < 4; frame++)
			Engine.Frame(0.1f);
		// Quaternion.Euler wraps z into 0..360, so (z + 1) % 360 - 1 turns e.g. 359.99 into -0.01,
		// rounding to 0.
		Assert.Equal((0f, 0.0), (meter.GetValue(), System.Math.Round((meter.arrow.eulerAngles.z + 1f) % 360f - 1f, 1)));
	}

	[Fact]
	public void Minimap_places_its_camera_points_at_the_destination_and_zooms()
	{
		Minimap minimap = Program.minimap;
		minimap.Initiate();
		Camera top = minimap.top_isometric_camera;
		Assert.Equal((true, new Vector3(500f, 1050f, 400f), 1100f), (top.enabled, top.transform.position, top.orthographicSize));
		minimap.NewDestination(new Vector3(300f, 0f, 300f));
		Engine.Frame(0.02f);
		Assert.Equal((true, new Vector3(300f, 1004f, 300f)), (minimap.pointing_arrow.gameObject.activeSelf, minimap.finish_point_icon.transform.position));
		Assert.Equal(315f, minimap.pointing_arrow.eulerAngles.z, 2);
		// Now 10 off in x and z, the arrow is expected hidden.
		minimap.gps_player.position = new Vector3(290f, 1000f, 290f);
		Engine.Frame(0.02f);
		Assert.False(minimap.pointing_arrow.gameObject.activeSelf);
		minimap.ChangeZoom();
		Engine.Frame(0.02f);
		Assert.Equal(minimap.cam_zoom_point_1.position, minimap.minimap_camera.transform.position);
		minimap.ChangeZoom();
		Engine.Frame(0.02f);
		Assert.Equal(minimap.cam_zoom_point_0.position, minimap.minimap_camera.transform.position);
		minimap.ZoomIcons(true);
		Assert.Equal((20f, 12f), (minimap.finish_point_icon.transform.localScale.x, minimap.gps_player.localScale.x));
		minimap.ZoomIcons(false);
		Assert.Equal((10f, 5f), (minimap.finish_point_icon.transform.localScale.x, minimap.gps_player.localScale.x));
		minimap.myLine = new VectorLine();
		minimap.DestroyLine();
		minimap.DisableFinishPoint();
		Assert.Equal((null, false), (minimap.myLine, minimap.finish_point_icon.activeSelf));
	}

	[Fact]
	public void Lightning_bolt_steps_through_its_materials_then_removes_itself()
	{
		LightningBolt bolt = Program.bolt;
		Renderer renderer = bolt.GetComponent<Renderer>();
		foreach (Material material in new[] { bolt.lightningBolt2, bolt.lightningBolt3, bolt.lightningBolt2, bolt.lightningBolt1 })
		{
			Engine.Frame(0.13f);
			Assert.Same(material, renderer.material);
		}
		// Destroy removes the object from Engine.scene, so the fifth frame's removal shows as its
		// absence there.
		Engine.Frame(0.13f);
		Assert.DoesNotContain(bolt.gameObject, Engine.scene);
	}

	[Fact]
	public void Every_mode_and_level_plays_map_0()
	{
		Assert.Equal(0, MapsLevels.GetMap(5, 12));
	}
}
