/*
 * Checks the musket's loading order: turn the gun, pour powder, drop the ball, ram it with the
 * rod, turn the gun back, half-cock and put on the cap. Every refused step must add exactly one
 * hint marker at the position named by the refusing script. Steps go through Play to the host;
 * static flags of the scripts and component states show the result. One test sends messages
 * directly and advances a single frame to tap while an animation still runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MusketTests
{
	/// <summary>
	/// Finds an active object by exact name and returns its first component of type T.
	/// </summary>
	static T Part<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Counts hint markers by the name that Clone gives a copy of the HelpMe template.
	/// </summary>
	static int Markers => Engine.Objects.Count(o => o.name == "HelpMe(Clone)");

	static void AssertMarkerAt(Vector2 hint)
	{
		Assert.Equal(1, Markers);
		Vector3 at = GameObject.Find("HelpMe(Clone)").transform.localPosition;
		// The marker's local x and y must equal the hint's x and y exactly, with no tolerance.
		Assert.Equal((hint.x, hint.y), (at.x, at.y));
	}

	[Fact]
	public void Rotate_powder_ball_ram_rotate_back_half_cock_and_cap_load_the_musket()
	{
		Play.Load("musket", "Puska", "Barut.DodajBarut", "Zrno.DodajMetak", "Zrno.PrstGore");
		Assert.Equal("1/1", Play.Counter);
		Play.Steps("Sipka", "Puska", "OrozFlint", "Kapisla.StaviKapislu");
		Assert.True(DragBarut.powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && orozFlint.halfCocked && DragCap.capOn);
		Assert.False(rifleRotate.musketRot);
		// Once rammed, the ball's renderer is off, and the cap is reparented under Telo with its
		// collider off.
		Assert.False(Part<Renderer>("Zrno").enabled);
		Assert.Equal("Telo", GameObject.Find("Kapisla").transform.parent.name);
		Assert.False(Part<Collider>("Kapisla").enabled);
		Assert.Equal(0, Markers);
	}

	[Fact]
	public void Hammer_goes_half_cock_full_cock_then_down()
	{
		Play.Load("musket", "OrozFlint");
		Assert.True(orozFlint.halfCocked && !orozFlint.cocked);
		Play.Steps("OrozFlint");
		Assert.True(!orozFlint.halfCocked && orozFlint.cocked);
		Play.Steps("OrozFlint");
		Assert.False(orozFlint.halfCocked || orozFlint.cocked);
		// Each of the three hammer moves plays cock once.
		Assert.Equal(3, Play.Sounds("OrozFlint").Count(s => s == "cock"));
	}

	[Fact]
	public void Steps_out_of_order_are_refused_with_one_hint_for_the_missing_step()
	{
		// Each Play.Load starts again, so each refused case below shows only its own marker.
		Play.Load("musket", "Barut.DodajBarut");
		Assert.False(DragBarut.powdered);
		Assert.Contains("PatronOff", Play.Sounds("Barut"));
		AssertMarkerAt(Part<DragBarut>("Barut").helpPositionRot);

		Play.Load("musket", "Puska", "Zrno.DodajMetak", "Zrno>Usta");
		Assert.False(DragBall.zrnoIn);
		AssertMarkerAt(Part<DragBall>("Zrno").helpNapunjen);

		// The rod is tapped before any powder or ball, so nothing is rammed, and turning the gun
		// back is refused as well.
		Play.Load("musket", "Puska", "Sipka", "Barut.DodajBarut", "Zrno.DodajMetak", "Puska");
		Assert.False(sipkaFlint.rodRammed);
		Assert.True(rifleRotate.musketRot);
		AssertMarkerAt(Part<DragBarut>("Barut").helpIspraviPusku);

		Play.Load("musket", "Kapisla.StaviKapislu");
		Assert.False(DragCap.capOn);
		AssertMarkerAt(Part<DragCap>("Kapisla").helpPosDecocked);
	}

	[Fact]
	public void Second_powder_pour_is_refused()
	{
		Play.Load("musket", "Puska", "Barut.DodajBarut", "Barut>Usta");
		Assert.Equal("barutIdle", Part<Animation>("Barut").lastPlayed);
		Assert.Contains("PatronOff", Play.Sounds("Barut"));
	}

	[Fact]
	public void No_hint_while_tips_are_off()
	{
		Host.Load("musket");
		// With tipsOn false, the same refused powder and cap steps that gave a marker above give
		// none.
		showTips.tipsOn = false;
		Play.Steps("Barut.DodajBarut", "Kapisla.StaviKapislu");
		Assert.Equal(0, Markers);
	}

	[Fact]
	public void Taps_during_the_powder_animation_are_refused()
	{
		Play.Load("musket", "Puska");
		// DodajBarut is sent directly and only one frame runs, so the powder animation is still
		// playing when the rod and the gun are tapped.
		Engine.Send(GameObject.Find("Barut"), "DodajBarut");
		Engine.Frame();
		Engine.Send(GameObject.Find("Sipka"), "OnMouseDown");
		Engine.Send(GameObject.Find("Puska"), "OnMouseDown");
		// The rod only plays cekaj, and the gun stays turned.
		Assert.Equal(new[] { "cekaj" }, Play.Sounds("Sipka"));
		Assert.True(rifleRotate.musketRot);
	}
}
