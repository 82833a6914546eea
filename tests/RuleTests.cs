/*
 * Tests pin down spawn pacing, the facing tolerance, combo scoring, miss penalties, interstitial
 * gating and tap debouncing. Each test launches, often deletes the first triangle so only its own
 * triangles count, and writes init fields directly. It then advances time with Scene.Wait and
 * asserts on init, achievements or analytics events. PlayGameServices.achievements and
 * Waterfall.skaitliukas are static and carry across rounds, so the miss test clears achievements
 * each pass.
 */
using System.Linq;
using Batch;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that play rests on, related cases together.
/// </summary>
public class RuleTests : Game
{
	[Fact]
	public void After_the_tutorial_spawns_come_at_7_then_4_5_down_to_1_then_faster_down_to_0_35()
	{
		Launch(true);
		Play();
		// Gaps shrink by 0.5 down to 1, then by 0.004. Setting timeToInit to sek makes each
		// one-step wait yield exactly one new triangle.
		foreach (float next in new[] { 4.5f, 4, 3.5f, 3, 2.5f, 2, 1.5f, 1, 0.996f, 0.992f })
		{
			int before = Triangles().Length;
			init.timeToInit = init.sek;
			Scene.Wait(Scene.Step);
			Assert.Equal(next, init.sek, 4);
			Assert.Equal(before + 1, Triangles().Length);
		}
		// Ten spawns in, speed has reached 3.64.
		Assert.Equal(3.64f, init.speed, 4);
		// 0.352 minus 0.004 would give 0.348, so two more spawns show sek held at 0.35.
		init.sek = 0.352f;
		for (int spawn = 0; spawn < 2; spawn++)
		{
			init.timeToInit = init.sek;
			Scene.Wait(Scene.Step);
			Assert.Equal(0.35f, init.sek);
		}
	}

	[Fact]
	public void A_side_faces_a_triangle_within_15_degrees_also_across_the_0_360_seam()
	{
		Launch(true);
		Play();
		Object.Destroy(Triangles()[0]);
		// Gaps are 10 degrees across the seam both ways, 20 for (25, 5), and 12 against 16 around
		// the 15-degree limit.
		foreach ((float side, float at, bool faces) in new[] { (5f, 355f, true), (355f, 5f, true), (25f, 5f, false), (100f, 112f, true), (100f, 116f, false) })
		{
			Face(side, 0);
			GameObject triangle = Triangle(at, 9);
			Scene.Wait(Scene.Step);
			// A white tint on that grandchild counts as facing.
			Assert.Equal(faces, Tint(triangle.transform.GetChild(6).GetChild(0).gameObject).Equals((Color32)Color.white));
			Object.Destroy(triangle);
		}
	}

	[Fact]
	public void A_full_set_from_combo_3_adds_min_10_combo_times_5_with_the_combo_sprite_and_achievements()
	{
		Launch(true);
		Play();
		Object.Destroy(Triangles()[0]);
		Renderer sprite = Tagged("combo").transform.GetChild(0).GetComponent<Renderer>();
		// The bonus is min(10, combo + 1) × 5 from a new combo of 3 up: 2 gives 15, 4 gives 25 and
		// 11 gives 50 rather than 60.
		foreach ((int combo, int bonus, float row, string achievement) in new[] { (1, 0, 0f, null), (2, 15, 0.875f, null), (4, 25, 0.625f, "ACHIEVEMENT_ID_COMBO_5"), (11, 50, 0f, "ACHIEVEMENT_ID_COMBO_10_CLEAN") })
		{
			init.combo = combo;
			init.score = 0;
			Fill(init.big1, init.big2, init.big3);
			Triangle(init.cube.transform.eulerAngles.y + 225, 2.5f);
			Scene.Wait(0.5f);
			Assert.Equal(combo + 1, init.combo);
			Assert.Equal(1 + bonus, init.score);
			Assert.Equal(row, sprite.material.mainTextureOffset.y);
			Assert.Equal(bonus > 0, Tagged("combo").GetComponent<Animation>().IsPlaying("combo"));
			if (achievement != null)
				Assert.Contains(achievement, PlayGameServices.achievements);
		}
		// COMBO_10 is reached along the way, not only COMBO_10_CLEAN.
		Assert.Contains("ACHIEVEMENT_ID_COMBO_10", PlayGameServices.achievements);
	}

	[Fact]
	public void Misses_cost_a_point_a_filled_slot_down_to_0_and_unlock_fail_achievements_on_exactly_5_and_10()
	{
		Launch(true);
		Play();
		Object.Destroy(Triangles()[0]);
		// At 315 the triangle meets the filled big1; at 0 no side faces it while slots are filled.
		foreach ((float off, int fail, string achievement) in new[] { (315f, 4, "ACHIEVEMENT_ID_FAIL_5"), (0f, 9, "ACHIEVEMENT_ID_FAIL_10"), (0f, 5, null) })
		{
			// Fail starts at 4 or 9 so one miss lands exactly on 5 or 10; 5 to 6 unlocks nothing.
			PlayGameServices.achievements.Clear();
			init.fail = fail;
			init.score = 1;
			Fill(init.big1, init.big2);
			Triangle(init.cube.transform.eulerAngles.y + off, 2.5f);
			Scene.Wait(0.7f);
			Assert.Equal(0, init.score);
			Assert.Equal(fail + 1, init.fail);
			Assert.Equal(achievement == null ? new string[0] : new[] { achievement }, PlayGameServices.achievements);
			// The miss empties big1 and doesn't end the game.
			Assert.False(init.big1.activeSelf || init.gover.activeSelf);
		}
	}

	[Fact]
	public void No_interstitial_while_ad_free_or_within_45_seconds_of_the_last()
	{
		Launch(true);
		PlayerPrefs.SetInt("ads", 1);
		// Each game over raises this counter even with no ad shown.
		Waterfall.skaitliukas = 3;
		Play();
		GameOver();
		Assert.Equal(4, Waterfall.skaitliukas);
		PlayerPrefs.SetInt("ads", 0);
		// Retry plus 3.1 s stays well inside 45 s, so interstitialsShown stays 0.
		Tagged("dd").GetComponent<AdsTimer>().enabled = true;
		Scene.Tap("Retry");
		Scene.Wait(3.1f);
		GameOver();
		Assert.Equal(5, Waterfall.skaitliukas);
		Assert.Equal(0, Tagged("dd").GetComponent<BatchPlugin>().Ads.interstitialsShown);
	}

	[Fact]
	public void Taps_that_start_a_transition_are_ignored_while_an_effect_plays()
	{
		Launch(settle: 0);
		Scene.Tap("Play");
		Scene.Wait(0.6f);
		// Of these three taps only one Credits registers, as the single Social event shows.
		Scene.Tap("Credits");
		Scene.Tap("Play");
		Scene.Tap("Credits");
		Scene.Wait(1.1f);
		Assert.True(init.credits.activeSelf);
		Assert.False(init.cube.activeSelf || Logged("Play"));
		Assert.Single(FlurryAnalytics.events, e => e.Key == "Social");
		Scene.Tap("Back");
		Scene.Wait(0.2f);
		// A second Back 0.2 s later is ignored.
		Scene.Tap("Back");
		Assert.Single(FlurryAnalytics.events, e => e.Key == "Back");
	}
}
