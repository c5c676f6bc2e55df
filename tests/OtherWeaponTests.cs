/*
 * Checks the shotgun, SPAS, vulcan, capball and M203 scenes and the menu's language, swipe, gun
 * shake and logo behaviours. Most tests replay steps through Play and then read the counter,
 * animation and animator states, played sounds, the main camera's orthographic size or static
 * fields. A few set static fields or touches directly and step frames with Engine.Frame, so the
 * result can be read at a chosen point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherWeaponTests
{
	static T Part<T>(string name) => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void Shotgun_loads_shells_by_tap_and_drag_only_when_turned_and_not_full()
	{
		// Loading before the gun is turned with gizmo is refused, so the counter stays 0/5.
		Play.Load("shotgun", "Granata.DodajMetak", "Granata.PrstGore");
		Assert.Equal("0/5", Play.Counter);
		Play.Steps("gizmo", "Granata.DodajMetak", "Granata.PrstGore", "Granata>Cev");
		// After the turn, one tap and one drag give 2/5.
		Assert.Equal("2/5", Play.Counter);
		Assert.Equal("gateClosed", Part<Animator>("LoadingGate1").lastState);
		// Four more drags from 2/5 fit only three shells, so the counter stops at 5/5.
		Play.Steps("Granata>Cev", "Granata>Cev", "Granata>Cev", "Granata>Cev");
		Assert.Equal("5/5", Play.Counter);
		// After gizmo again, a drag adds nothing.
		Play.Steps("gizmo", "Granata>Cev");
		Assert.Equal("5/5", Play.Counter);
	}

	[Fact]
	public void Spas_shows_its_counter_and_the_left_lever_goes_back_while_held()
	{
		Play.Load("spas");
		Assert.Equal("0/5", Play.Counter);
		GameObject lever = GameObject.Find("sp_010_reload_part_left");
		// The lever plays its back animation while the press lasts and its forward one on release.
		Engine.Send(lever, "OnMouseDown");
		Assert.Equal("sp_reload_part_left_back", lever.GetComponent<Animation>().lastPlayed);
		Engine.Send(lever, "OnMouseUp");
		Assert.Equal("sp_reload_part_left_fwd", lever.GetComponent<Animation>().lastPlayed);
	}

	[Fact]
	public void Vulcan_cylinder_turns_to_its_position_and_starts_the_motor_once()
	{
		Play.Load("vulcan");
		Assert.Equal("0/100", Play.Counter);
		// Sets the target position directly, then lets one second pass.
		vulcan_cyl.pozicija = 3;
		Play.Steps("wait:1");
		Quaternion turned = GameObject.Find("Cylindar").transform.rotation, step3 = Quaternion.AngleAxis(154.26f, Vector3.right);
		// Two quaternions give the same rotation when the absolute value of their dot product is
		// 1, since q and -q turn alike. The check uses 4 decimals, so the cylinder must be at
		// 154.26 degrees about x.
		Assert.Equal(1, System.Math.Abs(turned.x * step3.x + turned.y * step3.y + turned.z * step3.z + turned.w * step3.w), 4);
		// The motor sound is played once on the cylinder, however many frames pass.
		Assert.Equal(new[] { "minigun_working_low" }, Play.Sounds("Cylindar"));
	}

	[Fact]
	public void Capball_takes_the_ball_once_then_the_rod_rams_it_and_the_hammer_cocks_and_releases()
	{
		// Two taps on the ball load it once and play one sound.
		Play.Load("capball", "bullet(Clone)", "bullet(Clone)");
		Assert.Equal("1/1", Play.Counter);
		Assert.Single(Play.Sounds("bullet(Clone)"));
		Play.Steps("rod");
		Assert.True(rod_f.napunjen);
		Play.Steps("backtrigger");
		Assert.True(backtrigger_f.backtrig);
		// The hammer toggles: the first tap sets backtrig and the second clears it, each with one
		// sound.
		Play.Steps("backtrigger");
		Assert.False(backtrigger_f.backtrig);
		Assert.Equal(2, Play.Sounds("backtrigger").Count);
	}

	[Fact]
	public void Capball_rod_waits_while_the_ball_moves()
	{
		Play.Load("capball");
		// Both releases arrive in the same frame, so the ball is still moving. The rod refuses
		// without playing any animation.
		Engine.Send(GameObject.Find("bullet(Clone)"), "OnMouseUp");
		Engine.Send(GameObject.Find("rod"), "OnMouseUp");
		Assert.False(rod_f.napunjen);
		Assert.Null(Part<Animation>("rod").lastPlayed);
		Play.Steps("wait:1", "rod", "rod");
		Engine.Send(GameObject.Find("rod"), "OnMouseUp");
		Play.Steps("rod");
		// After the wait the rod is used four times, and the test expects three sounds from it.
		Assert.Equal(3, Play.Sounds("rod").Count);
	}

	[Fact]
	public void M203_stock_zooms_between_its_sizes_and_the_wheel_within_2_to_10()
	{
		// Each Drska_Levo step switches the zoom, 3.7 then 5, with a second allowed for each
		// change.
		Play.Load("m203", "Drska_Levo", "wait:1");
		Assert.Equal(3.7f, Camera.main.orthographicSize, 3);
		Play.Steps("Drska_Levo", "wait:1");
		Assert.Equal(5f, Camera.main.orthographicSize, 3);
		// A large scroll either way stops at the range limits: -100 ends at 10 and 100 at 2.
		Play.Steps("scroll:-100", "wait:3");
		Assert.Equal(10f, Camera.main.orthographicSize, 3);
		Play.Steps("scroll:100", "wait:5");
		Assert.Equal(2f, Camera.main.orthographicSize, 3);
		Play.Steps("scroll:-100", "wait:5");
		Assert.Equal(10f, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void Language_loads_falls_back_to_english_and_refreshes_the_labels()
	{
		Play.Load("menu");
		Assert.Equal("PLAY", Part<Text>("txt_PLAY").text);
		// An unknown language falls back to English. An unknown key comes back as itself, and
		// LoadLanguage reports false.
		Play.Steps("_LNG.SetLanguage:local_xx");
		Assert.Equal("Play", Part<Text>("txt_PLAY").text);
		Assert.Equal("Unlimited ammo", Part<Text>("txt_UNLIMITED_AMMO").text);
		Assert.Equal("NO_SUCH_KEY", TextManager.GetText("NO_SUCH_KEY"));
		Assert.False(TextManager.LoadLanguage("local_xx"));
		string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Languages", "local_test.txt");
		// The file holds a comment line, blank lines and two msgid and msgstr pairs. It is deleted
		// right after loading, so the checked texts must come from what was loaded.
		System.IO.File.WriteAllText(file, "# comment\n\nmsgid \"PLAY\"\nmsgstr \"Igraj\"\n\n\nmsgid \"SETTINGS\"\nmsgstr \"Opcije\"");
		Play.Steps("_LNG.SetLanguage:local_test");
		System.IO.File.Delete(file);
		Assert.Equal(("Igraj", "Opcije"), (TextManager.GetText("PLAY"), TextManager.GetText("SETTINGS")));
	}

	[Fact]
	public void Swipe_length_is_negative_right_to_left_and_0_after_a_pause()
	{
		// From (800,500) to (200,400) the distance is sqrt(600² + 100²) = 608.28, negative because
		// the swipe goes right to left.
		Play.Load("menu", "swipe:800,500:200,400");
		Assert.Equal(-608.28f, _swipe.length, 2);
		Play.Steps("swipe:200,500:500,500");
		Assert.Equal(300, _swipe.length);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Ended })
		{
			// The touch begins at x 200 and stays at x 500 from Moved on, so it ends with a
			// Stationary frame between.
			Input.SetTouches(new Touch { phase = phase, position = new Vector2(phase == TouchPhase.Began ? 200 : 500, 500) });
			Engine.Frame();
		}
		Assert.Equal(0, _swipe.length);
	}

	[Fact]
	public void Gunshake_event_returns_the_gun_to_its_idle_state()
	{
		Play.Load("menu", "gunshake.gunshakewait");
		// The gunshakewait event puts the animator back in iddlegun.
		Assert.Equal("iddlegun", Part<Animator>("gunshake").lastState);
	}

	[Fact]
	public void Logo_is_mirrored_back_and_forth()
	{
		// After 20 seconds the logo's x scale is negative, and after 20 more it is positive again.
		Play.Load("menu", "wait:20");
		Transform logo = GameObject.Find("Logo").transform;
		Assert.True(logo.localScale.x < 0);
		Play.Steps("wait:20");
		Assert.True(logo.localScale.x > 0);
	}
}
