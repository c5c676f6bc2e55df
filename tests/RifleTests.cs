/*
 * Exercises five rifle setups through xUnit theories, where each row lists the object names to tap
 * for magazine, charging handle, mode and trigger, plus a fire rate. Each test loads a weapon with
 * setup steps through Play, sends further steps, and checks the counter text, trigger sounds,
 * static flags or the advert count. A step written as "name@seconds" gives a duration, which the
 * fire-rate checks depend on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RifleTests
{
	public static readonly TheoryData<string, string, string, string, string, float> Rifles = new TheoryData<string, string, string, string, string, float>
	{
		// weapon, magazine, charging handle, safety or fire mode to fire in full auto, trigger, fire rate
		{ "sig556", "clip_full", "rel_button", "lock", "trigger", 0.12f },
		{ "m40", "clip_full", "rel_button", "lock", "trigger", 0.12f },
		{ "tommy", "clip_full", "rel_button", "", "trigger", 0.12f },
		{ "g36c", "clip_full", "rel_button", "xm8_027_lock xm8_027_lock", "trigger", 0.15f },
		{ "xm8", "xm8_027_clip_button", "xm8_027_reload_part", "xm8_027_lock xm8_027_lock", "xm8_027_trigger", 0.17f },
	};

	/// <summary>
	/// Empty entries are dropped, so the tommy's "" adds no steps, while "xm8_027_lock
	/// xm8_027_lock" taps the lock twice.
	/// </summary>
	static string[] Modes(string mode) => mode.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);

	[Theory]
	[MemberData(nameof(Rifles))]
	public void Magazine_handle_and_held_trigger_fire_at_the_fire_rate(string weapon, string clip, string rack, string mode, string trigger, float rate)
	{
		Play.Load(weapon, clip);
		Assert.Equal("30/30", Play.Counter);
		// The handle is tapped twice, and the counter is then expected to show one round fewer.
		Play.Steps(rack, rack);
		Assert.Equal("29/30", Play.Counter);
		Play.Steps(Modes(mode));
		Play.Steps(trigger + "@1");
		int shots = 29 - int.Parse(Play.Counter.Split('/')[0]);
		// A rate of 0.12 gives (int)(1 / 0.12) = 8, so a one-second hold must fire 8 or 9 shots.
		Assert.InRange(shots, (int)(1 / rate), (int)(1 / rate) + 1);
		// Tapping the magazine again is expected to leave a single round, "1/30".
		Play.Steps(clip);
		Assert.Equal("1/30", Play.Counter);
	}

	[Theory]
	[MemberData(nameof(Rifles))]
	public void Trigger_only_clicks_with_no_magazine_no_round_chambered_or_the_safety_on(string weapon, string clip, string rack, string mode, string trigger, float rate)
	{
		void DryClick(string counter, params string[] steps)
		{
			Play.Load(weapon, steps);
			Play.Steps(trigger + "@0.5");
			Assert.Contains("Locked", Play.Sounds(trigger));
			Assert.DoesNotContain("GunShot", Play.Sounds(trigger));
			Assert.Equal(counter, Play.Counter);
		}
		// The first case racks with no magazine, the second inserts one without racking, and the
		// third racks without the mode steps.
		DryClick("0/30", new[] { rack }.Concat(Modes(mode)).ToArray());
		DryClick("30/30", new[] { clip }.Concat(Modes(mode)).ToArray());
		// The tommy has no mode steps, so the safety case is skipped for it.
		if (mode != "")
			DryClick("30/30", clip, rack);
	}

	[Theory]
	[MemberData(nameof(Rifles))]
	public void Removing_a_magazine_after_four_magazines_of_shots_asks_for_an_advert(string weapon, string clip, string rack, string mode, string trigger, float rate)
	{
		Play.Load(weapon, Modes(mode));
		int adverts = Ads.AdNetwork.interstitialsShown;
		// Three full load-fire-remove cycles must not change the advert count, and the fourth must
		// raise it by exactly one.
		for (int i = 0; i < 3; i++)
			Play.Steps(clip, rack, trigger + "@6", clip);
		Assert.Equal(adverts, Ads.AdNetwork.interstitialsShown);
		Play.Steps(clip, rack, trigger + "@6", clip);
		Assert.Equal(adverts + 1, Ads.AdNetwork.interstitialsShown);
		// Trigger script names differ per weapon, so the script is matched by a "trigger" prefix
		// or suffix.
		string triggerScript = Play.Scripts(trigger).First(t => t.Name.StartsWith("trigger") || t.Name.EndsWith("trigger")).Name;
		Assert.Equal(0, Play.Static(triggerScript, "P"));
	}

	[Theory]
	[MemberData(nameof(Rifles))]
	public void Unlimited_ammo_leaves_the_count(string weapon, string clip, string rack, string mode, string trigger, float rate)
	{
		Play.Load(weapon, clip, rack);
		// The flag is set after loading and racking, and only the held trigger that follows is
		// checked.
		main_init._unlimitAmmo = true;
		Play.Steps(Modes(mode));
		Play.Steps(trigger + "@1");
		Assert.Equal("30/30", Play.Counter);
	}

	[Theory]
	[InlineData("g36c", "trigger")]
	[InlineData("xm8", "xm8_027_trigger")]
	public void Selector_cycles_locked_semi_auto_round_and_each_mode_fires_its_way(string weapon, string trigger)
	{
		Play.Load(weapon, weapon == "xm8" ? "xm8_027_clip_button" : "clip_full", weapon == "xm8" ? "xm8_027_reload_part" : "rel_button");
		// Each entry is checked after a half-second trigger hold, and the selector is tapped
		// before the next entry.
		string[] expected = { "locked 30/30", "semi 29/30", "auto 26/30", "round 25/30", "locked 25/30" };
		foreach (string state in expected)
		{
			Play.Steps(trigger + "@0.5");
			// Single requires exactly one mode flag to be true.
			string mode = new[] { "locked", "semi", "auto", "round" }.Single(m => (bool)Play.Static("xm8_lock", "xm8_" + m));
			Assert.Equal(state, mode + " " + Play.Counter);
			Play.Steps("xm8_027_lock");
		}
	}

	[Fact]
	public void Xm8_stock_folds_and_unfolds()
	{
		Play.Load("xm8", "xm8_027_gunstock");
		Animation stock = GameObject.Find("xm8_027_gunstock").GetComponent<Animation>();
		// Tapping the stock is expected to reverse this animation's speed from 2 to -2.
		Assert.Equal(2, stock["xm8_gunstock_right"].speed);
		Play.Steps("xm8_027_gunstock");
		Assert.Equal(-2, stock["xm8_gunstock_right"].speed);
	}

	[Fact]
	public void M40_stock_toggles_and_shakes_the_view()
	{
		Play.Load("m40", "Drska_Levo");
		Assert.True(gunstock.drska);
		Assert.Equal(0.1f, shakeRotate.rotateFloat);
		Play.Steps("Drska_Levo");
		Assert.False(gunstock.drska);
	}
}
