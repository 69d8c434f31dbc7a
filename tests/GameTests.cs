/*
 * Plays the game through Host and the engine's frame loop, then checks what the scripts did to
 * objects, labels, Time and PlayerPrefs. NewGame resets the shared engine and points PlayerPrefs
 * at a fresh temporary file, and Play goes on into "levels". The tests drive the game with
 * Host.Run lines or direct Engine.Frame calls, and they capture console output with Printed. Each
 * test depends on the frames that Host.Start has already run, so the order of setup calls matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	// A new game through the host, on the level select screen: lvl_num saved, or none for 0.
	static Save_score NewGame(int lvl_num, string file = null) {
		// Reset comes first, so no object, time scale or input from an earlier test survives.
		Engine.Reset();
		// GetTempFileName creates an empty file, which reads as no keys, as a first run does.
		PlayerPrefs.file = file ?? Path.GetTempFileName();
		if (lvl_num > 0) PlayerPrefs.SetInt("lvl_num", lvl_num);
		Host.Start();
		return Host.saves;
	}

	// "levels" started from a new game, with the mission clicked or not.
	static Save_score Play(bool click_mission = true) {
		Save_score saves = NewGame(1);
		Host.Run("click btn1");
		if (click_mission) Host.Run("click mission");
		else Engine.Frame(Host.frame);
		return saves;
	}

	static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		// The console is restored even when the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return printed.ToString();
	}

	[Fact]
	public void The_start_plays_from_level_select_to_a_turned_wheel() {
		NewGame(0);
		string output = Printed(() => {
			// "click btn2" is locked on a new game, so the screen stays on level_select until
			// "click btn1".
			foreach (string line in new[] { "show", "click btn2", "click btn1", "wait 1", "show", "click mission", "touch began 148 300", "touch moved 270 178", "wait 1", "show" }) {
				Host.Run(line);
			}
		});
		// Splits the output at each line that starts with "level ". Skip(1) drops the empty text
		// before the first one.
		string[] shows = Regex.Split(output, "^level ", RegexOptions.Multiline).Skip(1).ToArray();
		Assert.Equal(3, shows.Length);
		Assert.StartsWith("level_select", shows[0]);
		// Levels 2 to 20 are locked when only level 1 is open.
		Assert.Equal(19, Regex.Matches(shows[0], "^  lock.* sprite lock$", RegexOptions.Multiline).Count);
		Assert.StartsWith("levels", shows[1]);
		Assert.Contains("parking_spot(Clone)", shows[1]);
		Assert.Contains("player_car(Clone)", shows[1]);
		// 29 slots minus the spot and the player car leave 27.
		Assert.Equal(27, Regex.Matches(shows[1], @"parked_car\d\(Clone\)").Count);
		Assert.Matches("drift_counter .* text \"60.0\"", shows[1]);
		Assert.Contains("  mission (", shows[1]);
		// The finger goes from (148, 300) to (270, 178) around the wheel at (148, 178), that is,
		// from (0, 122) to (122, 0) relative to its centre: 90 degrees.
		Assert.Matches("Wheely .* angle 90.0", shows[2]);
		Assert.DoesNotMatch("drift_counter .* text \"60.0\"", shows[2]);
		Assert.DoesNotContain("  mission (", shows[2]);
	}

	[Fact]
	public void Locks_show_the_saved_progress() {
		NewGame(5);
		Assert.Equal("NONE", Find<UISprite>("loading_s").spriteName);
		for (int i = 2; i <= 20; i++) {
			Assert.Equal(i <= 5 ? "NONE" : "lock", Find<UISprite>("lock" + i).spriteName);
		}
	}

	[Fact]
	public void Level_buttons_answer_up_to_lvl_num() {
		Save_score saves = NewGame(3);
		UISprite loading = Find<UISprite>("loading_s");
		Host.Run("click btn5");
		Assert.Equal("level_select", Application.loadedLevelName);
		Assert.Equal("NONE", loading.spriteName);
		Host.Run("click btn3");
		Assert.Equal(3, saves.current_lvl);
		Assert.Equal("loading", loading.spriteName);
		Assert.Equal("levels", Application.loadedLevelName);
		// current_lvl is set to 5 before the click, so the later 1 comes from the click itself.
		NewGame(0).current_lvl = 5;
		Host.Run("click btn1");
		Assert.Equal(1, Host.saves.current_lvl);
		Assert.Equal("levels", Application.loadedLevelName);
	}

	[Fact]
	public void Other_buttons_load_levels_mute_open_the_store_and_ask_for_an_ad() {
		NewGame(1);
		Host.Run("click menu_btn");
		Assert.Equal("menu", Application.loadedLevelName);
		NewGame(1);
		Host.Run("click select_btn");
		Assert.Equal("car_selection", Application.loadedLevelName);
		Save_score saves = NewGame(1);
		Host.Run("click sound_btn");
		Assert.True(saves.audio.mute);
		Host.Run("click sound_btn");
		Assert.False(saves.audio.mute);
		Assert.Contains("OpenURL: market://", Printed(() => Host.Run("click more_btn")));
		Assert.Contains("interstitial", Printed(() => Host.Run("click skip_btn")));
	}

	[Fact]
	public void Save_score_saves_a_first_run_and_a_later_run_loads_it() {
		string file = Path.GetTempFileName();
		Save_score saves = NewGame(0, file);
		// A first run with no prefs writes these two keys in this order.
		Assert.Equal(new[] { "lvl_num=1", "highscore=0" }, File.ReadAllLines(file));
		Host.Run("click btn1");
		// The same Save_score survives the load of "levels".
		Assert.Same(saves, Find<Save_score>("saves"));
		saves.carsparked = 4;
		saves.save_progress();
		saves = NewGame(0, file);
		Assert.Equal(2, saves.lvl_num);
		Assert.Equal(4, saves.highscore);
	}

	[Fact]
	public void save_progress_moves_on_only_from_the_newest_level_and_never_lowers_the_highscore() {
		Save_score saves = NewGame(3);
		saves.current_lvl = 2;
		saves.carsparked = 5;
		saves.save_progress();
		Assert.Equal(3, PlayerPrefs.GetInt("lvl_num"));
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
		saves.current_lvl = 3;
		saves.carsparked = 2;
		saves.save_progress();
		Assert.Equal(4, PlayerPrefs.GetInt("lvl_num"));
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void Lvl_gen_puts_the_spot_the_player_car_and_a_parked_car_in_every_other_slot() {
		Play(false);
		GameObject[] clones = GameObject.FindObjectsOfType<GameObject>().Where(g => g.name.EndsWith("(Clone)")).ToArray();
		Dictionary<int, string> slots = new Dictionary<int, string>();
		foreach (Transform slot in GameObject.Find("parking_lot").transform) {
			// A slot named "s12" gives key 12. Single throws unless exactly one clone sits at the
			// slot.
			slots[int.Parse(slot.name.Substring(1))] = clones.Single(g => Vector3.Distance(g.transform.position, slot.position) == 0).name;
		}
		Assert.Equal(29, slots.Count);
		// Slots 2 to 14 lie in the row at z 0, and slots 16 to 28 lie in the row at z 12.
		Assert.InRange(slots.Single(s => s.Value == "parking_spot(Clone)").Key, 2, 14);
		Assert.InRange(slots.Single(s => s.Value == "player_car(Clone)").Key, 16, 28);
		Assert.Equal(27, slots.Values.Count(name => name.StartsWith("parked_car")));
		Assert.NotNull(GameObject.Find("Cam"));
	}

	[Fact]
	public void Mission_screen_holds_time_until_mission_is_clicked() {
		Play(false);
		Host.Run("click drift_counter");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("UI"));
		Assert.Null(GameObject.Find("controls"));
		Assert.Null(GameObject.Find("Wheely"));
		Host.Run("click mission");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("UI"));
		Assert.NotNull(GameObject.Find("controls"));
		Assert.NotNull(GameObject.Find("Wheely"));
	}

	[Fact]
	public void No_mission_plays_at_once() {
		NewGame(1);
		Host.Run("click btn1");
		GameObject.FindObjectsOfType<Mission_script>()[0].no_mission = true;
		Engine.Frame(Host.frame);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("UI"));
		Assert.NotNull(GameObject.Find("Wheely"));
	}

	[Fact]
	public void Plane_passes_the_waypoints_in_turn_and_completes_the_level() {
		Save_score saves = Play();
		Planeplayer plane = Find<Planeplayer>("plane");
		List<string> targets = new List<string>();
		// At most 40 s of frames (2400 frames), ending early once the level is complete.
		for (int i = 0; i < 40 * 60 && !saves.level_comp; i++) {
			if (targets.LastOrDefault() != plane.target.name) targets.Add(plane.target.name);
			Engine.Frame(Host.frame);
		}
		Assert.Equal(new[] { "w1", "w2", "w3", "w4" }, targets);
		Assert.True(plane.flight_comp);
		Assert.False(saves.level_failed);
	}

	[Fact]
	public void Plane_jumps_on_with_jump_next_and_a_pass_while_hit_fails_the_level() {
		Save_score saves = Play();
		Planeplayer plane = Find<Planeplayer>("plane");
		saves.jump_next = true;
		Engine.Frame(Host.frame);
		Assert.Equal("w2", plane.target.name);
		saves.hit_now = true;
		// The loop ends as soon as the plane's target leaves w2, or after 2400 frames.
		for (int i = 0; i < 40 * 60 && plane.target.name == "w2"; i++) {
			Engine.Frame(Host.frame);
		}
		Assert.Equal("w3", plane.target.name);
		Assert.True(saves.level_failed);
	}

	[Fact]
	public void Walker_goes_round_its_points_and_from_the_last_back_to_the_first() {
		Play();
		Transform walker = GameObject.Find("walker").transform;
		string[] points = { "p1", "p2", "p3", "p4" };
		List<string> reached = new List<string>();
		// 11 s of frames, 660 in all. Reached points are recorded when the walker is within 1 unit
		// of one, and repeats in a row are dropped.
		for (int i = 0; i < 11 * 60; i++) {
			string near = points.FirstOrDefault(p => Vector3.Distance(walker.position, GameObject.Find(p).transform.position) < 1);
			if (near != null && reached.LastOrDefault() != near) reached.Add(near);
			Engine.Frame(Host.frame);
		}
		Assert.Equal(new[] { "p1", "p2", "p3", "p4", "p1", "p2" }, reached.Take(6));
	}

	[Fact]
	public void Platform_turns_15_degrees_a_second_about_up_while_time_runs() {
		Play(false);
		Transform platform = GameObject.Find("platform").transform;
		Host.Run("wait 1");
		// Before the mission is clicked, time is held, so forward is still (0, 0, 1).
		Assert.Equal(1, platform.forward.z, 4);
		Host.Run("click mission");
		Host.Run("wait 1");
		// One second at 15 degrees a second gives forward (sin 15°, 0, cos 15°), and PI / 12 is 15
		// degrees.
		Assert.Equal(Math.Sin(Math.PI / 12), platform.forward.x, 4);
		Assert.Equal(Math.Cos(Math.PI / 12), platform.forward.z, 4);
	}

	[Fact]
	public void Wheel_turns_with_a_finger_begun_on_it() {
		Play();
		WheelRotation wheel = Find<WheelRotation>("Wheely");
		Host.Run("touch began 148 300");
		Host.Run("touch moved 270 178");
		Host.Run("wait 0.1");
		Assert.Equal(90, wheel.GetAngle(), 3);
		// Host.Build sets maximumAngle to 180, and 90 of it gives 0.5 here.
		Assert.Equal(0.5, wheel.num_to_send, 3);
	}

	[Fact]
	public void Wheel_ignores_touches_outside_or_near_its_centre_is_clamped_and_returns_when_let_go() {
		Play();
		WheelRotation wheel = Find<WheelRotation>("Wheely");
		Host.Run("touch began 600 300");
		Host.Run("touch moved 700 178");
		Assert.Equal(0, wheel.GetAngle());
		Host.Run("touch began 148 300");
		// (150, 180) lies only (2, 2) from the wheel's centre at (148, 178), so the angle stays 0.
		Host.Run("touch moved 150 180");
		Assert.Equal(0, wheel.GetAngle());
		wheel.maximumAngle = 30;
		Host.Run("touch moved 270 178");
		Assert.Equal(30, wheel.GetAngle());
		Host.Run("touch ended 270 178");
		Host.Run("wait 0.1");
		// Six frames after release, the wheel is back from 30 to 10 degrees, and six more bring it
		// to 0.
		Assert.Equal(10, wheel.GetAngle(), 3);
		Host.Run("wait 0.1");
		Assert.Equal(0, wheel.GetAngle());
	}

	[Fact]
	public void Clock_counts_down_and_fails_the_level_at_0() {
		Save_score saves = Play(false);
		UILabel clock = Find<UILabel>("drift_counter");
		Assert.Equal("60.0", clock.text);
		Host.Run("click mission");
		Host.Run("wait 1");
		Assert.Equal("59.0", clock.text);
		against_clock counter = Find<against_clock>("drift_counter");
		// Timer set to 1 and then run for 2 s shows that the clock stops at 0 rather than going
		// negative.
		counter.timer = 1;
		Host.Run("wait 2");
		Assert.Equal("0.0", clock.text);
		Assert.True(saves.level_failed);
		Assert.Equal(0, counter.timer);
	}

	[Fact]
	public void Clock_stops_when_the_level_is_complete() {
		Save_score saves = Play();
		saves.level_comp = true;
		Host.Run("wait 61");
		Assert.Equal("60.0", Find<UILabel>("drift_counter").text);
		Assert.False(saves.level_failed);
	}

	[Fact]
	public void Labels_show_the_highscore_the_cars_parked_and_the_stars() {
		Save_score saves = Play();
		saves.highscore = 7;
		saves.carsparked = 3;
		saves.stars = 2;
		Engine.Frame(Host.frame);
		Assert.Equal("7", Find<UILabel>("highscore").text);
		Assert.Equal("3", Find<UILabel>("cars_parked").text);
		Assert.Equal("2", Find<UILabel>("stars").text);
	}

	[Theory]
	[InlineData(1, "Park the car")]
	[InlineData(2, "Aparca el coche")]
	[InlineData(3, "Parke das Auto")]
	[InlineData(4, "Parkeer de auto")]
	[InlineData(5, "as it was")]
	public void Title_shows_the_word_for_lang_setup(int lang_setup, string word) {
		// Any lang_setup outside 1 to 4 leaves the label text as it was.
		NewGame(1).lang_setup = lang_setup;
		Host.Run("click btn1");
		Find<UILabel>("title").text = "as it was";
		Engine.Frame(Host.frame);
		Assert.Equal(word, Find<UILabel>("title").text);
	}

	[Fact]
	public void Car_selection_turns_the_car_and_its_camera_on() {
		NewGame(1);
		Host.Run("click select_btn");
		// car1 starts inactive. One more frame, in which choose_car starts, makes it findable.
		Assert.Null(GameObject.Find("car1"));
		Engine.Frame(Host.frame);
		Assert.NotNull(GameObject.Find("car1"));
		Assert.NotNull(GameObject.Find("cam1"));
	}
}
