/*
 * Checks the revolver's loading by single rounds and by moon clip, firing, spinning, ejecting and
 * the advert after a run of shots. Steps go through Play to the host. Each chamber's state is read
 * from the static fields bullet1State to bullet6State of guncontrol, and shots show in the
 * counter, the played sounds, particle plays and animations. Some tests set static fields directly
 * or step frames to read the cylinder between steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RevolverTests
{
	static bool Shown(string name) => GameObject.Find(name).GetComponent<Renderer>().enabled;

	/// <summary>
	/// In these tests 0 marks an empty chamber, 1 a loaded one and 2 a fired one.
	/// </summary>
	static int[] States() => Enumerable.Range(1, 6).Select(i => (int)Play.Static("guncontrol", $"bullet{i}State")).ToArray();

	[Fact]
	public void Rounds_loaded_by_tap_and_drag_fire_after_the_cylinder_turns()
	{
		// One round by tap and release, one by drag and one by a tap alone make 3/6.
		Play.Load("revolver", "otvarac", "metak.DodajMetak", "metak.PrstGore", "metak>Cev", "metak.DodajMetak");
		Assert.Equal("3/6", Play.Counter);
		Play.Steps("otvarac", "okidac");
		Assert.Equal("2/6", Play.Counter);
		// The shot turns the cylinder first, so the fourth chamber fires and shows its used case.
		Assert.Equal(new[] { 0, 1, 1, 2, 0, 0 }, States());
		Assert.True(Shown("buletUsed4"));
		Assert.Single(Play.Sounds("Pucanj"));
		Assert.Equal(1, GameObject.Find("eff_pucaj").GetComponent<ParticleSystem>().plays);
		Assert.Equal("gunshake", GameObject.Find("Revolver").GetComponent<Animation>().lastPlayed);
	}

	[Fact]
	public void Moon_clip_fills_an_empty_cylinder_at_once()
	{
		Play.Load("revolver", "otvarac", "moon.DodajMoon");
		Assert.Equal("6/6", Play.Counter);
		Assert.All(States(), s => Assert.Equal(1, s));
	}

	[Fact]
	public void Tap_on_the_closed_cylinder_spins_it_and_a_second_tap_stops_it()
	{
		Host.Load("revolver");
		GameObject chamber = GameObject.Find("chamber");
		Engine.Send(chamber, "OnMouseDown");
		for (int i = 0; i < 10; i++)
			Engine.Frame();
		// After ten frames of spinning the cylinder has turned away from 60. Sixty more frames
		// after the second tap must leave it unchanged.
		int turned = guncontrol.metakid;
		Assert.NotEqual(60, turned);
		Engine.Send(chamber, "OnMouseDown");
		for (int i = 0; i < 60; i++)
			Engine.Frame();
		Assert.Equal(turned, guncontrol.metakid);
	}

	[Fact]
	public void Each_round_fills_the_next_empty_chamber_and_a_seventh_or_a_moon_clip_is_refused()
	{
		// A round offered before opening is refused, so the counter stays 0/6.
		Play.Load("revolver", "metak.DodajMetak");
		Assert.Equal("0/6", Play.Counter);
		Play.Steps("otvarac");
		for (int i = 0; i < 6; i++)
			Play.Steps("metak.DodajMetak", "metak.PrstGore");
		Assert.All(States(), s => Assert.Equal(1, s));
		Play.Steps("metak.DodajMetak");
		Assert.Equal("6/6", Play.Counter);
		// The refusal before opening and the seventh round make two PatronOff sounds.
		Assert.Equal(2, Play.Sounds("metak").Count(s => s == "PatronOff"));

		Play.Load("revolver", "otvarac", "metak.DodajMetak", "moon.DodajMoon");
		// With one round already in, the moon clip is refused.
		Assert.Equal("1/6", Play.Counter);
		Assert.Contains("PatronOff", Play.Sounds("moon"));

		Play.Load("revolver", "otvarac");
		// Capacity is set on both the instance and the static field to 5, so six rounds stop at
		// 5/5.
		GameObject.Find("gun").GetComponent<guncontrol>().bulletnumberInt = guncontrol.bulletnumber = 5;
		for (int i = 0; i < 6; i++)
			Play.Steps("metak.DodajMetak", "metak.PrstGore");
		Assert.Equal("5/5", Play.Counter);
	}

	[Fact]
	public void Cocked_hammer_fires_without_turning_and_empty_or_spent_chambers_click()
	{
		Play.Load("revolver", "otvarac", "metak.DodajMetak", "otvarac", "Oroz");
		int cocked = guncontrol.metakid;
		Play.Steps("okidac");
		// With the hammer cocked the shot fires the current chamber without turning.
		Assert.Equal(cocked, guncontrol.metakid);
		Assert.Equal("0/6", Play.Counter);
		Assert.Empty(Play.Sounds("CorakPrazni"));
		Play.Steps("okidac");
		// The next trigger finds the spent case and plays one CorakPrazni. Five more triggers
		// still give a single Corak and a single Pucanj.
		Assert.Single(Play.Sounds("CorakPrazni"));
		for (int i = 0; i < 5; i++)
			Play.Steps("okidac");
		Assert.Single(Play.Sounds("Corak"));
		Assert.Single(Play.Sounds("Pucanj"));
	}

	[Fact]
	public void Eject_empties_every_chamber_and_the_cylinder_loads_again()
	{
		Play.Load("revolver", "otvarac", "moon.DodajMoon", "otvarac", "okidac", "otvarac", "gun.empty");
		Assert.Equal("0/6", Play.Counter);
		Assert.All(States(), s => Assert.Equal(0, s));
		// Ejecting hides the used case, the round and the bullet shown for the first chamber.
		Assert.False(Shown("buletUsed1") || Shown("metak1") || Shown("bullet1"));
		Play.Steps("metak.DodajMetak");
		Assert.Equal("1/6", Play.Counter);
	}

	[Fact]
	public void Opening_after_24_shots_asks_for_an_advert()
	{
		Host.Load("revolver");
		int adverts = Ads.AdNetwork.interstitialsShown;
		for (int i = 0; i < 4; i++)
		{
			Play.Steps("otvarac", "gun.empty", "moon.DodajMoon", "otvarac");
			for (int shot = 0; shot < 6; shot++)
				Play.Steps("okidac");
		}
		// 24 shots alone show no advert; the next opening shows one and resets NoOfShots to 0.
		Assert.Equal(adverts, Ads.AdNetwork.interstitialsShown);
		Play.Steps("otvarac");
		Assert.Equal(adverts + 1, Ads.AdNetwork.interstitialsShown);
		Assert.Equal(0, guncontrol.NoOfShots);
	}
}
