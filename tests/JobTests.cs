/*
 * Drives the whole game as a player would, each test starting with Game's Launch and then tapping,
 * dragging and waiting through Scene before checking Init's fields, the scene's objects, the saved
 * prefs and the service stubs' records. The Host's object list, PlayerPrefs' file and those
 * records are static, which is why Launch clears them and the assembly turns off parallel tests.
 * Destroy and LoadLevel take effect only at the end of a frame, so every check that follows one
 * comes after a wait.
 */
using System.Linq;
using Batch;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, each from the player's taps and drags.
/// </summary>
public class JobTests : Game
{
	/// <summary>
	/// After the launch, this checks the menu state and that the saved prefs hold the tutorial and
	/// rate flags; it then reloads level 0 and checks which objects survived.
	/// </summary>
	[Fact]
	public void Launch_sets_up_the_menu_and_a_reload_keeps_one_of_each_persistent_object()
	{
		// A settle of 0 leaves the opening effect still playing for the first assertion.
		Launch(settle: 0);
		Assert.True(init.effect.GetComponent<Animation>().IsPlaying("end_effect"));
		Assert.Equal(6, init.mainCol.Count);
		Assert.Equal(6, init.jointCol.Count);
		Assert.False(init.cube.activeSelf || init.gover.activeSelf || init.pauseMenu.activeSelf || init.scoreWind.activeSelf || init.credits.activeSelf);
		Assert.True(init.menu.activeSelf);
		Assert.Equal(init.mainCol[0], Tint(init.menu.transform.GetChild(0).GetChild(0).gameObject));
		// Prefs reads the file that only PlayerPrefs.Save writes, and Game.Launch deleted it
		// before its unsaved SetInt, so finding the entry here shows the game itself saved.
		Assert.Contains("tutorial=0", Prefs());
		Assert.Contains("rate=0", Prefs());

		GameObject dd = Tagged("dd");
		GameObject gameCenter = DontDestroy1.Instance.gameObject;
		// LoadLevel only records the index; the wait runs the frame whose end loads it, removing
		// every object whose root is not persistent.
		UnityEngine.Application.LoadLevel(0);
		Scene.Wait(0.1f);
		Assert.Same(dd, GameObject.FindGameObjectsWithTag("dd").Single());
		// A destroyed object compares equal to null, so this passes only if the object survived
		// the reload.
		Assert.True(gameCenter != null);
		Assert.Same(gameCenter, DontDestroy1.Instance.gameObject);
		// The Init is a new one built by the reload, so the test's stored init is left destroyed.
		Assert.NotSame(init, Tagged("init").GetComponent<Init>());
	}

	[Fact]
	public void Play_gives_way_to_the_board_and_a_triangle_two_seconds_after_the_effect()
	{
		Launch();
		Scene.Tap("Play");
		Scene.Wait(0.6f);
		Assert.False(init.menu.activeSelf || init.logo.activeSelf || init.pause.activeSelf);
		Assert.True(init.cube.activeSelf && init.backcube.activeSelf && init.scores[0].activeSelf && init.scores[1].activeSelf);
		Assert.Equal(init.mainCol[0], Tint(Tagged("mini1").transform.GetChild(0).gameObject));
		Scene.Wait(0.5f);
		Assert.True(init.pause.activeSelf && init.finger.activeSelf && init.blink.activeSelf);
		// 0.6 + 0.5 + 1.8 = 2.9 s after the tap still shows no triangle; the extra 0.2 s brings
		// the first one.
		Scene.Wait(1.8f);
		Assert.Empty(Triangles());
		Scene.Wait(0.2f);
		Assert.Single(Triangles());
	}

	[Fact]
	public void A_drag_turns_both_cubes_and_a_triangle_faced_by_a_free_side_turns_white()
	{
		Launch();
		Play();
		GameObject mesh = Triangles()[0].transform.GetChild(6).GetChild(0).gameObject;
		Assert.Equal(init.mainCol[0], Tint(mesh));
		// Face converts degrees to pixels at Screen.width / 360 = 3 px per degree, so 135 px turns
		// the cube by 45°, which the next two lines check.
		Scene.Drag(135);
		Assert.Equal(45, init.cube.transform.eulerAngles.y, 1);
		Assert.Equal(45, init.backcube.transform.eulerAngles.y, 1);
		Assert.Equal((Color32)Color.white, Tint(mesh));
		// A second triangle at yaw 225, distance 8; after a frame each triangle's link line must
		// start within 0.5 of the other's position at y = -2.
		Triangle(225, 8);
		Scene.Wait(0.1f);
		foreach (GameObject triangle in Triangles())
		{
			Vector3 neighbour = Triangles().Single(t => t != triangle).transform.localPosition;
			Vector3 link = triangle.transform.GetChild(3).GetComponent<LineRenderer>().start;
			Assert.True(Vector3.Distance(link, new Vector3(neighbour.x, -2, neighbour.z)) < 0.5f);
		}
	}

	[Fact]
	public void A_catch_scores_and_fills_the_slot_that_faced_the_triangle()
	{
		Launch();
		Play();
		// One short of 50, so the single catch below is the one that should award the 50-triangles
		// achievement.
		init.triangles50 = 49;
		Scene.Drag(135);
		Scene.Wait(3);
		Assert.Equal(1, init.score);
		Assert.Equal(1, Scene.ShownScore(init.scores[0]));
		Assert.True(init.big1.activeSelf && init.backbig1.activeSelf);
		Assert.False(init.big2.activeSelf || init.big3.activeSelf || init.big4.activeSelf);
		Assert.Equal(init.jointCol[0], Tint(init.big1));
		Assert.Equal(init.jointCol[0], Tint(Tagged("mini1").transform.GetChild(3).gameObject));
		Assert.Equal("connect", Tagged("dd").GetComponents<AudioSource>()[1].clip.name);
		Assert.Contains("ACHIEVEMENT_ID_TRIANGLES_50", PlayGameServices.achievements);
	}

	[Fact]
	public void The_fourth_slot_makes_a_set_that_turns_the_cube_empties_the_slots_and_ends_the_tutorial()
	{
		Launch();
		Play();
		Fill(init.big1, init.big2, init.big3);
		// Three misses are counted before the set; the set must reset them to 0.
		init.fail = 3;
		// Face(0, 2) turns side 2 to yaw 0, which puts side 3 (45 + 90·3 further round) at yaw 90,
		// the yaw at which the catch test's drag to 45 puts side 0.
		Face(0, 2);
		float yaw = init.cube.transform.eulerAngles.y;
		Scene.Wait(3);
		Assert.Equal(1, init.combo);
		Assert.Equal(0, init.fail);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		// The set turns the cube by a further 45°, checked modulo 360 to one decimal place.
		Assert.Equal((yaw + 45) % 360, init.cube.transform.eulerAngles.y, 1);
		Assert.Equal(300, init.cube.transform.localScale.x);
		Assert.False(init.big1.activeSelf || init.big2.activeSelf || init.big3.activeSelf || init.big4.activeSelf || init.backbig4.activeSelf);
	}

	[Fact]
	public void A_miss_costs_a_point_a_filled_slot_and_the_slots_blink_and_clear()
	{
		// With the tutorial done, a miss here goes down the non-tutorial path.
		Launch(true);
		Play();
		GameObject triangle = Triangles()[0];
		// The same spot that GameOver uses (distance 3 at yaw 0); unlike there, two slots are
		// filled and side 3 is turned towards it, and the game-over screen must stay off.
		triangle.transform.position = new Vector3(0, 1, 3);
		Fill(init.big1, init.big2);
		init.score = 5;
		// From yaw 0, Face(0, 3) gives ((0 − 0 − 45 − 270) % 360 + 540) % 360 − 180 = 45°, a drag
		// of 135 px.
		Face(0, 3);
		Scene.Wait(0.2f);
		// The score goes from 5 to 3, and it is checked both in Init and on screen.
		Assert.Equal(3, init.score);
		Assert.Equal(3, Scene.ShownScore(init.scores[0]));
		Assert.Equal(1, init.fail);
		Assert.True(triangle.transform.GetChild(6).GetComponent<sprogimas1>().enabled);
		Assert.Equal("fail", Tagged("dd").GetComponents<AudioSource>()[1].clip.name);
		Assert.True(init.big1.activeSelf);
		Assert.False(init.backbig1.activeSelf);
		// Samples 18 single steps. The blink must show both white and the joint colour before the
		// slots clear.
		Color32[] shown = Enumerable.Range(0, 18).Select(frame => { Scene.Wait(Scene.Step); return Tint(init.big2); }).ToArray();
		Assert.Contains((Color32)Color.white, shown);
		Assert.Contains(init.jointCol[0], shown);
		Scene.Wait(0.2f);
		Assert.False(init.big1.activeSelf || init.big2.activeSelf);
		Assert.True(triangle == null);
		Assert.False(init.gover.activeSelf);
	}

	[Fact]
	public void In_the_tutorial_a_new_triangle_comes_when_none_is_left()
	{
		Launch();
		Play();
		// The triangle goes at the end of the next frame. The frame after that must bring a new
		// one.
		Object.Destroy(Triangles()[0]);
		Scene.Wait(Scene.Step);
		Assert.Empty(Triangles());
		Scene.Wait(Scene.Step);
		Assert.Single(Triangles());
	}

	[Fact]
	public void Game_over_bursts_every_triangle_shows_the_final_score_and_the_fourth_shows_an_interstitial()
	{
		Launch(true);
		Play();
		// No slot is filled and no side has been turned, so this triangle ends the round; the one
		// added at yaw 90, distance 9, shows how the others burst.
		Triangles()[0].transform.position = new Vector3(0, 1, 3);
		GameObject other = Triangle(90, 9);
		init.score = 120;
		// Three earlier game overs, so this one is the fourth and must show the interstitial and
		// reset the count to 0.
		Waterfall.skaitliukas = 3;
		Scene.Wait(0.5f);
		Assert.True(other.transform.GetChild(6).GetComponent<sprogimas>().enabled);
		Assert.False(other.transform.GetChild(0).GetComponent<collision>().enabled);
		Assert.Equal("over", Tagged("dd").GetComponents<AudioSource>()[1].clip.name);
		Scene.Wait(1.5f);
		Assert.Empty(Triangles());
		Assert.True(init.gover.activeSelf && init.scoreWind.activeSelf);
		Assert.False(init.cube.activeSelf || init.pause.activeSelf);
		Assert.Equal(120, Scene.ShownScore(init.scoreWind.transform.GetChild(0).gameObject));
		Assert.Equal("120", FlurryAnalytics.events.Single(e => e.Key == "Game over").Value["Score"]);
		// The leaderboard gets exactly one score of 120. That passes the 100 achievement but not
		// the 500 one.
		Assert.Equal(new long[] { 120 }, PlayGameServices.scores);
		Assert.Contains("ACHIEVEMENT_ID_SCORE_100", PlayGameServices.achievements);
		Assert.DoesNotContain("ACHIEVEMENT_ID_SCORE_500", PlayGameServices.achievements);
		Assert.Equal(1, Tagged("dd").GetComponent<BatchPlugin>().Ads.interstitialsShown);
		Assert.Equal(0, Waterfall.skaitliukas);
		Assert.True(Tagged("dd").GetComponent<AdsTimer>().enabled);
	}

	[Fact]
	public void Pause_freezes_the_board_and_resume_takes_it_up()
	{
		Launch();
		Play();
		GameObject triangle = Triangles()[0];
		// Pausing sets timeScale to 0, and the Host multiplies every frame's step by it. The
		// triangle's position then cannot change during the one-second wait.
		Scene.Tap("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(init.pauseMenu.activeSelf && init.paused);
		Assert.Equal(init.mainCol[0], Tint(GameObject.Find("Resume").transform.GetChild(0).gameObject));
		Assert.False(init.cube.GetComponent<RotateCube>().enabled);
		Vector3 at = triangle.transform.position;
		Scene.Wait(1);
		Assert.Equal(at, triangle.transform.position);
		Assert.True(Scene.Tap("Resume"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(init.pauseMenu.activeSelf || init.paused);
		Assert.True(init.pause.activeSelf && init.finger.activeSelf && init.cube.GetComponent<RotateCube>().enabled);
		Scene.Wait(0.5f);
		Assert.NotEqual(at, triangle.transform.position);
	}

	[Fact]
	public void Retry_from_the_game_over_screen_and_from_the_pause_menu_starts_a_new_round()
	{
		Launch(true);
		Play();
		init.score = 7;
		GameOver();
		Assert.True(init.gover.activeSelf);
		// The first round retries from the game-over screen. The Pause tap at the end of the loop
		// opens the pause menu for the second round, with a score of 9 that the retry must clear.
		foreach (string from in new[] { "gover", "pauseMenu" })
		{
			Assert.True(Scene.Tap("Retry"));
			Scene.Wait(1.1f);
			Assert.False(init.gover.activeSelf || init.pauseMenu.activeSelf || init.scoreWind.activeSelf);
			Assert.True(init.cube.activeSelf && init.pause.activeSelf);
			Assert.Equal(0, init.score);
			Assert.Equal(0, Scene.ShownScore(init.scores[1]));
			// After each retry the speed and sek values must be back to 3.6 and 7.
			Assert.Equal(3.6f, init.speed);
			Assert.Equal(7, init.sek);
			Scene.Wait(2);
			Assert.Single(Triangles());
			init.score = 9;
			Scene.Tap("Pause");
		}
	}

	[Fact]
	public void Main_menu_drops_the_music_and_loads_level_0_again_with_the_first_palette()
	{
		Launch();
		Play();
		Scene.Tap("Pause");
		Waterfall.whichCol = 2;
		AudioSource music = Tagged("dd").GetComponents<AudioSource>()[0];
		// The volume drops to 0.1 at once. After the level reloads it returns to 1 and the music
		// is still playing.
		Assert.True(Scene.Tap("MainMenu"));
		Assert.Equal(0.1f, music.volume);
		Scene.Wait(0.6f);
		Assert.Equal(0, Waterfall.whichCol);
		// The level load destroyed the old Init, which now compares equal to null.
		Assert.True(init == null);
		Assert.True(GameObject.Find("menu") != null);
		Assert.Single(GameObject.FindGameObjectsWithTag("dd"));
		Scene.Wait(0.5f);
		Assert.Equal(1, music.volume);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void Credits_and_back_swap_the_screens_behind_the_effect()
	{
		Launch();
		Scene.Tap("Credits");
		Scene.Wait(1.1f);
		Assert.True(init.credits.activeSelf && init.back.activeSelf);
		Assert.False(init.menu.activeSelf || init.logo.activeSelf);
		Scene.Tap("Back");
		Scene.Wait(1.1f);
		Assert.True(init.menu.activeSelf && init.logo.activeSelf && init.moreButtons.activeSelf);
		Assert.False(init.credits.activeSelf || init.back.activeSelf);
		Assert.True(Logged("Social") && Logged("Back"));
		Scene.Tap("Play");
		Scene.Wait(0.6f);
		// GameObject.Find only sees active scene objects, so the Redeem button must not be shown
		// on the board.
		Assert.Null(GameObject.Find("Redeem"));
	}

	[Fact]
	public void Mute_silences_every_sound_swaps_the_icon_and_holds_at_the_next_start()
	{
		Launch();
		Scene.Tap("Mute");
		Assert.All(Tagged("dd").GetComponents<AudioSource>(), s => Assert.True(s.mute));
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.Equal("btn_unmuted", GameObject.Find("Mute").transform.GetChild(1).GetComponent<Renderer>().material.mainTexture.name);
		// Scene.Launch, unlike Game's Launch, keeps the prefs. That lets the saved mute survive
		// the restart.
		Scene.Launch();
		Assert.All(Tagged("dd").GetComponents<AudioSource>(), s => Assert.True(s.mute));
		Assert.Equal("btn_unmuted", GameObject.Find("Mute").transform.GetChild(1).GetComponent<Renderer>().material.mainTexture.name);
		Scene.Tap("Mute");
		Assert.All(Tagged("dd").GetComponents<AudioSource>(), s => Assert.False(s.mute));
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.Equal("btn_muted", GameObject.Find("Mute").transform.GetChild(1).GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void Achievements_and_leaderboard_sign_in_first_and_show_on_a_later_tap()
	{
		Launch();
		foreach (string button in new[] { "Achievements", "Leaderboard" })
		{
			// Sign-in is cleared for each button, so the first tap always signs in and shows
			// nothing. The second tap shows the matching screen.
			PlayGameServices.signedIn = false;
			Scene.Tap(button);
			Assert.True(PlayGameServices.signedIn);
			Assert.Empty(PlayGameServices.shown);
			Scene.Tap(button);
			Assert.Equal(button == "Achievements" ? "achievements" : "leaderboards", PlayGameServices.shown.Single());
			PlayGameServices.shown.Clear();
		}
	}

	[Fact]
	public void Facebook_and_more_games_log_and_open_their_links()
	{
		Launch();
		Scene.Tap("Credits");
		Scene.Wait(1.1f);
		// Printed captures the console, where the OpenURL stub writes the link instead of opening
		// it.
		Assert.Contains("OpenURL: http://facebook.seltenix.example", Printed(() => Scene.Tap("Facebook")));
		Assert.Contains("OpenURL: market://search?q=pub:UAB Seltenix", Printed(() => Scene.Tap("MoreGames")));
		Assert.True(Logged("Facebook") && Logged("More games"));
	}

	[Fact]
	public void Redeem_is_refused_by_default_and_an_offer_for_the_code_makes_the_game_ad_free()
	{
		LaunchToMoreButtons();
		Scene.Tap("Redeem");
		Assert.True(Panel("redeem_no") && Panel("fonas"));
		Assert.Equal(0, PlayerPrefs.GetInt("ads"));
		// Adds an offer for the code with the AD_FREE_MODE feature and its reward message. Before
		// this, the same tap is refused.
		Tagged("dd").GetComponent<BatchPlugin>().Unlock.AddOffer("reshape", AdFree());
		Scene.Tap("Redeem");
		Assert.True(Panel("redeem_yes"));
		Assert.False(Panel("redeem_no") || Panel("redeem"));
		Assert.Equal("No more ads", Tagged("dd").GetComponent<BatchScript>().tekstas.text);
		Assert.Equal(1, PlayerPrefs.GetInt("ads"));
		Assert.Contains("ads=1", Prefs());
	}

	[Fact]
	public void Restore_answers_no_until_something_was_unlocked()
	{
		LaunchToMoreButtons();
		Scene.Tap("Restore");
		Assert.True(Panel("restore_no"));
		Tagged("dd").GetComponent<BatchPlugin>().Unlock.AddOffer("reshape", AdFree());
		Scene.Tap("Redeem");
		// The prefs are wiped after the unlock, so a restore that brings the ads flag back to 1
		// must rely on the unlock record rather than the prefs.
		PlayerPrefs.DeleteAll();
		Scene.Tap("Restore");
		Assert.True(Panel("restore_yes"));
		Assert.False(Panel("restore_no"));
		Assert.Equal(1, PlayerPrefs.GetInt("ads"));
	}

	[Fact]
	public void The_popup_links_to_the_store_or_closes_and_the_panel_closes()
	{
		Launch();
		Assert.Contains("OpenURL: market://search?q=pub:UAB Seltenix", Printed(() => Scene.Tap("Download", "openLink")));
		Assert.Null(GameObject.Find("popup"));
		Assert.True(Logged("Download"));
		// A second launch brings the popup back so that its close button can be tested too.
		Launch();
		Assert.True(Scene.Tap("Close", "closePopUp"));
		Assert.Null(GameObject.Find("popup"));
		Tagged("dd").GetComponent<BatchScript>().Restore();
		Assert.True(Scene.Tap("Appgratis", "close"));
		Assert.All(GameObject.Find("Appgratis").transform.Cast<Transform>(), panel => Assert.False(panel.gameObject.activeSelf));
	}

	[Fact]
	public void The_ads_timer_counts_45_seconds_of_game_time_then_switches_off()
	{
		Launch();
		AdsTimer timer = Tagged("dd").GetComponent<AdsTimer>();
		timer.enabled = true;
		// The timer runs for 44.9 s and then 45.1 s of game time. It must still be on at the first
		// point and off, reset to 0, at the second.
		Scene.Wait(44.9f);
		Assert.True(timer.enabled);
		Scene.Wait(0.2f);
		Assert.False(timer.enabled);
		Assert.Equal(0, timer.timer);
	}

	[Fact]
	public void The_blink_shows_half_of_each_second_and_the_finger_eases_between_its_ends()
	{
		Launch();
		init.blink.SetActive(true);
		init.finger.SetActive(true);
		// The finger starts at x = 0.5, halfway between the ends it eases between.
		Assert.Equal(0.5f, init.finger.transform.position.x);
		bool[] shown = new bool[120];
		float[] x = new float[120];
		for (int frame = 0; frame < 120; frame++)
		{
			Scene.Wait(Scene.Step);
			shown[frame] = init.blink.GetComponent<GUITexture>().enabled;
			x[frame] = init.finger.transform.position.x;
		}
		// About half of the 120 frames show the blink, give or take four, with 3 to 5 switches.
		Assert.InRange(shown.Count(s => s), 56, 64);
		Assert.InRange(Enumerable.Range(1, 119).Count(f => shown[f] != shown[f - 1]), 3, 5);
		Assert.InRange(x.Min(), 0.19f, 0.2f);
		Assert.InRange(x.Max(), 0.8f, 0.81f);
	}

	[Fact]
	public void Batch_data_keeps_the_rules_of_its_items()
	{
		// The rules: a feature needs a reference, a resource with no bundle is not in one, an
		// empty value counts as a value, a TTL of 0 makes a feature lifetime, and the error info
		// has missing applications only when its list is non-empty.
		Assert.Throws<System.ArgumentNullException>(() => new Feature(null, "bundle", "value", 0));
		Assert.False(new Resource("coins", null, 5).IsInBundle());
		Assert.Equal(5, new Resource("coins", "pack", 5).Quantity);
		Assert.True(new Feature("f", null, "", 0).HasValue());
		Assert.False(new Feature("f", null, null, 3600).HasValue());
		Assert.True(new Feature("f", null, null, 0).IsLifetime());
		Assert.False(new Feature("f", null, null, 3600).IsLifetime());
		Assert.False(new CodeErrorInfo(CodeErrorInfoType.UnknownCode).HasMissingApplications());
		Assert.False(new CodeErrorInfo(CodeErrorInfoType.UnknownCode, new System.Collections.Generic.List<Batch.Application>()).HasMissingApplications());
		Assert.True(new CodeErrorInfo(CodeErrorInfoType.UnknownCode, new System.Collections.Generic.List<Batch.Application> { new Batch.Application() }).HasMissingApplications());
		UserProfile profile = new UserProfile { CustomUserID = "player" };
		Assert.Equal("player", profile.CustomUserID);
		Assert.Null(profile.ApplicationLanguage);
	}

	/// <summary>
	/// Reads the saved file and not PlayerPrefs' memory, so it shows only what has been saved.
	/// </summary>
	static string Prefs()
	{
		return System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "playerprefs.txt"));
	}

	/// <summary>
	/// True only while an active scene object of that name exists. A hidden panel counts as absent.
	/// </summary>
	static bool Panel(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// An offer whose lifetime AD_FREE_MODE feature and reward message the ad-free assertions look
	/// for.
	/// </summary>
	static Offer AdFree()
	{
		Offer offer = new Offer();
		offer.Features.Add(new Feature("AD_FREE_MODE", null, null, 0));
		offer.AdditionalParameters["reward_message"] = "No more ads";
		return offer;
	}

	/// <summary>
	/// Redeem and Restore are shown once the player came back from the credits.
	/// </summary>
	void LaunchToMoreButtons()
	{
		// The Redeem and Restore buttons appear only after returning from the credits. Each of the
		// two 1.1 s waits covers one screen swap.
		Launch();
		Scene.Tap("Credits");
		Scene.Wait(1.1f);
		Scene.Tap("Back");
		Scene.Wait(1.1f);
	}
}
