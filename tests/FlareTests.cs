/*
 * Checks the flare gun's rules for loading, opening, cocking, firing, ejecting and unlimited ammo.
 * Steps go through Play to the host, then the test reads the bullet counter text, the sound names
 * an object's AudioSource played, the last animation or animator state and static fields of the
 * game scripts. Most tests start with Play.Load, which loads the flare scene and then plays its
 * steps. A few send messages with Engine.Send and advance frames by hand to catch a state between
 * steps.
 */
using UnityEngine;
using Xunit;

public class FlareTests
{
	/// <summary>
	/// The two steps that together put in one flare; tests that mix them with other steps pass
	/// LoadFlare[0] and LoadFlare[1] on their own.
	/// </summary>
	static readonly string[] LoadFlare = { "Granata.DodajMetak", "Granata.PrstGore" };

	[Fact]
	public void Loaded_flare_fires_with_the_barrel_shut_and_the_hammer_cocked()
	{
		Play.Load("flare", "Otvarac");
		Play.Steps(LoadFlare);
		Assert.Equal("1/1", Play.Counter);
		// The barrel is opened to take the flare, so this opening shuts it. The hammer is then
		// cocked before the trigger.
		Play.Steps("Otvarac", "Oroz", "trigger@0.3");
		Assert.Equal("0/1", Play.Counter);
		Assert.False(GameObject.Find("gPart").GetComponent<Renderer>().enabled);
		Assert.Equal("FlareP_Recoil", GameObject.Find("MasterParent").GetComponent<Animation>().lastPlayed);
		Assert.Contains("Grenade_Launch", Play.Sounds("trigger"));
		// A real shot must not also play the dry click that the refusal cases below expect.
		Assert.DoesNotContain("Locked", Play.Sounds("trigger"));
	}

	[Fact]
	public void Flare_goes_in_only_while_the_barrel_is_open_and_empty()
	{
		// Loading with the barrel still shut is refused: grIn stays false and the flare object
		// plays PatronOff.
		Play.Load("flare", LoadFlare);
		Assert.False(DragObject.grIn);
		Assert.Contains("PatronOff", Play.Sounds("Granata"));
		Play.Steps("Otvarac", "Granata>Cev");
		Assert.True(DragObject.grIn);
		Assert.False(GameObject.Find("Granata").GetComponent<Animator>().enabled);
		Assert.Equal("1/1", Play.Counter);
		// Counts the refusals so far, so that loading again with a flare already in must add
		// exactly one more PatronOff.
		int refusals = Play.Sounds("Granata").FindAll(s => s == "PatronOff").Count;
		Play.Steps(LoadFlare);
		Assert.Equal(refusals + 1, Play.Sounds("Granata").FindAll(s => s == "PatronOff").Count);
	}

	[Fact]
	public void Trigger_only_clicks_with_the_barrel_open_no_flare_or_the_hammer_down()
	{
		// Each call loads a fresh scene, so the three cases share nothing but static fields.
		void DryClick(params string[] steps)
		{
			Play.Load("flare", steps);
			Play.Steps("trigger");
			Assert.Contains("Locked", Play.Sounds("trigger"));
			Assert.DoesNotContain("Grenade_Launch", Play.Sounds("trigger"));
		}
		// Barrel left open after loading and cocking; no flare at all; barrel shut with the hammer
		// never cocked.
		DryClick("Otvarac", LoadFlare[0], LoadFlare[1], "Oroz");
		DryClick("Oroz");
		DryClick("Otvarac", LoadFlare[0], LoadFlare[1], "Otvarac");
	}

	[Fact]
	public void Opening_after_a_shot_ejects_the_shell_and_the_barrel_waits_for_it()
	{
		Play.Load("flare", "Otvarac", LoadFlare[0], LoadFlare[1], "Otvarac", "Oroz", "trigger");
		GameObject opener = GameObject.Find("Otvarac");
		// The opener's release is sent directly, and 60 frames pass before the ejection animation
		// is checked.
		Engine.Send(opener, "OnMouseUp");
		for (int i = 0; i < 60; i++)
			Engine.Frame();
		Assert.Equal("GranIzlazi", GameObject.Find("Granata").GetComponent<Animation>().lastPlayed);
		// Another release while the shell is on its way leaves barOpened true, so the barrel stays
		// open until the wait and the GranSpawn animation.
		Engine.Send(opener, "OnMouseUp");
		Assert.True(barrelS.barOpened);
		Play.Steps("wait:2");
		Assert.Equal("GranSpawn", GameObject.Find("Granata").GetComponent<Animation>().lastPlayed);
		Play.Steps("Otvarac");
		Assert.False(barrelS.barOpened);
	}

	[Fact]
	public void Opening_after_four_shots_asks_for_an_advert()
	{
		Host.Load("flare");
		// The advert count is static and other tests raise it too, so only the change from this
		// starting value is checked.
		int adverts = Ads.AdNetwork.interstitialsShown;
		for (int i = 0; i < 4; i++)
			Play.Steps("Otvarac", LoadFlare[0], LoadFlare[1], "Otvarac", "Oroz", "trigger");
		Assert.Equal(adverts, Ads.AdNetwork.interstitialsShown);
		// Four full cycles leave the count unchanged, and the next opening raises it by one.
		Play.Steps("Otvarac");
		Assert.Equal(adverts + 1, Ads.AdNetwork.interstitialsShown);
	}

	[Fact]
	public void Unlimited_ammo_shows_a_flare_and_the_trigger_cocks_and_fires_by_itself()
	{
		Host.Load("flare", true);
		Assert.Equal("1/1", Play.Counter);
		Play.Steps("trigger");
		// With unlimited ammo a single trigger step leaves triggerS.P at 1, the counter at 1/1 and
		// the hammer's animator in orozFwd.
		Assert.Equal(1, triggerS.P);
		Assert.Equal("1/1", Play.Counter);
		Assert.Equal("orozFwd", GameObject.Find("Oroz").GetComponent<Animator>().lastState);
	}
}
