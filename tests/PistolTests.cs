/*
 * Checks the p226 and p238 pistols with the same steps: magazine, slide, safety and trigger. Each
 * theory row gives the scene name, the prefix of its part names and the magazine size, so one
 * method covers both guns. The counter text and the trigger's and SoundEff's sound lists show
 * whether a shot fired.
 */
using System.Linq;
using Xunit;

public class PistolTests
{
	[Theory]
	[InlineData("p226", "p226_", 12)]
	[InlineData("p238", "p238_028_", 7)]
	public void Magazine_slide_safety_and_trigger_fire_one_round_a_shot(string weapon, string part, int max)
	{
		// Putting in the magazine alone already shows max/max, for example 12/12 on the p226.
		Play.Load(weapon, part + "clip_empty");
		Assert.Equal($"{max}/{max}", Play.Counter);
		// The slide, the safety and the trigger then fire one round, for example 12/12 to 11/12.
		Play.Steps(part + "reload_part", part + "lock", part + "trigger");
		Assert.Equal($"{max - 1}/{max}", Play.Counter);
		Play.Steps(part + "trigger");
		Assert.Equal($"{max - 2}/{max}", Play.Counter);
	}

	[Fact]
	public void P226_shot_reaches_the_sound_effect()
	{
		Play.Load("p226", "p226_clip_empty", "p226_reload_part", "p226_lock", "p226_trigger");
		Assert.Equal(new[] { "GUN_FIRE" }, Play.Sounds("SoundEff"));
	}

	[Theory]
	[InlineData("p226", "p226_", 12)]
	[InlineData("p238", "p238_028_", 7)]
	public void Last_round_locks_the_slide_back_and_then_the_trigger_clicks(string weapon, string part, int max)
	{
		Play.Load(weapon, part + "clip_empty", part + "reload_part", part + "lock");
		for (int i = 0; i < max; i++)
			Play.Steps(part + "trigger");
		Assert.Equal($"0/{max}", Play.Counter);
		// After the last round, the static weapon + "_reloaded" field of the matching reload
		// script is read by reflection and must be true.
		Assert.True((bool)Play.Static(weapon + "_reload_script", weapon + "_reloaded"));
		int clicks = Play.Sounds(part + "trigger").Count(s => s == "Locked");
		Play.Steps(part + "trigger");
		Assert.True(Play.Sounds(part + "trigger").Count(s => s == "Locked") > clicks);
		Assert.Equal($"0/{max}", Play.Counter);
	}

	[Theory]
	[InlineData("p226", "p226_", 12)]
	[InlineData("p238", "p238_028_", 7)]
	public void Chambered_round_stays_when_the_magazine_comes_out_and_is_ejected_by_the_slide(string weapon, string part, int max)
	{
		// With one round chambered and the magazine out, the counter shows 1/max.
		Play.Load(weapon, part + "clip_empty", part + "reload_part", part + "clip_empty");
		Assert.Equal($"1/{max}", Play.Counter);
		Play.Steps(part + "clip_empty");
		// A full magazine with the chambered round reads max + 1, for example 13/12. Racking the
		// slide ejects that round and brings it back to 12/12.
		Assert.Equal($"{max + 1}/{max}", Play.Counter);
		Play.Steps(part + "reload_part");
		Assert.Equal($"{max}/{max}", Play.Counter);
	}

	[Theory]
	[InlineData("p226", "p226_", 12)]
	[InlineData("p238", "p238_028_", 7)]
	public void Trigger_only_clicks_with_the_safety_on_no_magazine_or_no_round_chambered(string weapon, string part, int max)
	{
		void DryClick(string counter, params string[] steps)
		{
			Play.Load(weapon, steps);
			Play.Steps(part + "trigger");
			Assert.Contains("Locked", Play.Sounds(part + "trigger"));
			// The trigger's sounds and SoundEff's are joined, so a fire sound on either one fails
			// the case.
			Assert.DoesNotContain("GUN_FIRE", Play.Sounds(part + "trigger").Concat(Play.Sounds("SoundEff")));
			Assert.Equal(counter, Play.Counter);
		}
		// The three cases are: safety never set, with the magazine in and a round chambered; no
		// magazine, 0/max; and no round chambered, with the magazine in and the safety set.
		DryClick($"{max}/{max}", part + "clip_empty", part + "reload_part");
		DryClick($"0/{max}", part + "reload_part", part + "lock");
		DryClick($"{max}/{max}", part + "clip_empty", part + "lock");
	}
}
