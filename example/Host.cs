/*
 * Drives the game's scripts through the engine as a player would. On its first call, Load runs
 * every class constructor of the script assembly and snapshots its writable static fields. Every
 * Load then restores that snapshot, builds the weapon's scene and records which script types the
 * scene holds. Play turns a step string into taps, holds, drags, swipes, scrolls, messages or
 * queries, then runs frames until coroutines settle. It reports each watched public static whose
 * formatted value changed, plus the round counter. Load must come first, because Play's steps look
 * up the scene's objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: loads a weapon's scene and delivers the user's touches, frame by frame.
public static class Host
{
	/// <summary>
	/// Both the static snapshot and the watched script types are drawn from the assembly holding
	/// guncontrol. Ads.AdNetwork and Handheld are added to watched by hand.
	/// </summary>
	static readonly Assembly Scripts = typeof(guncontrol).Assembly;
	/// <summary>
	/// Null until the first Load. After that it maps each writable static field to its value just
	/// after all class constructors ran, and is never rebuilt.
	/// </summary>
	static Dictionary<FieldInfo, object> launch;
	static Type[] watched = new Type[0];

	// Loads WEAPON's scene as on a fresh start of the game: the scripts' static fields as at launch.
	public static void Load(string weapon, bool unlimitedAmmo = false)
	{
		// Consts and readonly statics are left out: a const cannot be set, and a readonly static
		// is not something scripts can change.
		var statics = Scripts.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (launch == null)
		{
			// Running every class constructor first makes the snapshot record initialized values,
			// such as bulletsNo.max_bullets = 5.
			foreach (Type t in Scripts.GetTypes())
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			launch = statics.ToDictionary(f => f, f => f.GetValue(null));
		}
		// Puts every static back, so one scene's changes, such as bulletsNo.Bullets after firing,
		// do not leak into the next. Program relies on this when it loads every weapon in turn.
		foreach (var f in launch)
			f.Key.SetValue(null, f.Value);
		// Set after the restore, which would otherwise overwrite it with the launch value.
		main_init._unlimitAmmo = unlimitedAmmo; // the game's setting of unlimited ammunition
		Engine.BeginScene();
		Scenes.Build(weapon);
		Engine.EndScene();
		// Only script types present in this scene are watched, plus the advert and vibration
		// counters. That way Play also reports interstitialsShown and vibrations.
		watched = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).Select(c => c.GetType()).Where(t => t.Assembly == Scripts)
			.Concat(new[] { typeof(Ads.AdNetwork), typeof(Handheld) }).Distinct().ToArray();
		Run();
	}

	// Plays one step and runs frames until no coroutine is waiting (six seconds at most).
	public static string Play(string step)
	{
		var before = Statics();
		string shown = Do(step);
		// Only a ? query returns text, and it runs no frames. Every other step is followed by up
		// to 360 frames (six seconds at 60 per second) until no coroutine waits.
		if (shown == null)
			Run();
		var lines = new List<string> { step };
		if (shown != null)
			lines.Add(shown);
		// A change reads "  bulletsNo.Bullets: 5 -> 4". Float changes that round to the same three
		// decimals are not listed.
		foreach (var kv in Statics())
			if (before[kv.Key] != kv.Value)
				lines.Add($"  {kv.Key}: {before[kv.Key]} -> {kv.Value}");
		lines.Add("  counter: " + GameObject.Find("txt_bullets_num")?.GetComponent<Text>().text);
		return string.Join(Environment.NewLine, lines);
	}

	static string Do(string step)
	{
		// "wait:2" runs exactly 120 frames, even when nothing is pending. Play then adds its own
		// idle wait.
		if (step.StartsWith("wait:"))
			Run(Number(step.Substring(5)), false);
		else if (step.StartsWith("scroll:"))
		{
			// The wheel value lasts exactly one frame and is then reset to 0.
			Input.SetAxis("Mouse ScrollWheel", Number(step.Substring(7)));
			Engine.Frame();
			Input.SetAxis("Mouse ScrollWheel", 0);
		}
		else if (step.StartsWith("swipe:"))
		{
			// "swipe:100,200:300,400" gives p[0] = (100, 200) and p[1] = (300, 400). Began, Moved
			// and Ended each take one frame, and Ended stays at the end point.
			var p = step.Substring(6).Split(':').Select(s => s.Split(',')).Select(a => new Vector2(Number(a[0]), Number(a[1]))).ToArray();
			Touch(TouchPhase.Began, p[0]);
			Touch(TouchPhase.Moved, p[1]);
			Touch(TouchPhase.Ended, p[1]);
			Input.SetTouches();
		}
		else if (step.StartsWith("?"))
			return Describe(Object(step.Substring(1)));
		else if (step.Contains('>'))
		{
			string[] p = step.Split('>');
			// A drag is one frame of OnMouseDrag, then OnTriggerEnter with the target's collider
			// handed over directly. The target itself needs no enabled collider.
			GameObject go = Touchable(p[0]);
			Collider target = Object(p[1]).GetComponent<Collider>();
			Press(go, () => Engine.Send(go, "OnMouseDrag"));
			Engine.Send(go, "OnTriggerEnter", target);
			Release(go);
		}
		else if (step.Contains('@'))
		{
			string[] p = step.Split('@');
			GameObject go = Touchable(p[0]);
			// 0.5 s / (1/60) gives 30 frames; anything shorter than half a frame still gets 1.
			int frames = Math.Max(1, (int)Math.Round(Number(p[1]) / Engine.Step));
			// Fire1 stays down for the whole hold, and OnMouseOver fires in every frame's input
			// phase.
			Input.SetButton("Fire1", true);
			Engine.Send(go, "OnMouseDown");
			for (int i = 0; i < frames; i++)
				Engine.Frame(() => Engine.Send(go, "OnMouseOver"));
			Release(go);
		}
		else if (step.Contains('.'))
		{
			// "gun.Fire:3" splits into object gun, method Fire and int 3. Without a colon the
			// message carries null.
			string[] p = step.Split('.', 2);
			string[] m = p[1].Split(':', 2);
			Object(p[0]).SendMessage(m[0], m.Length == 1 ? null : Argument(m[1]));
		}
		else
		{
			GameObject go = Touchable(step);
			Press(go, () => Engine.Send(go, "OnMouseOver"));
			Release(go);
		}
		return null;
	}

	/// <summary>
	/// OnMouseDown is sent between frames. duringFrame then runs in the next frame's input phase,
	/// after Start and before Update.
	/// </summary>
	static void Press(GameObject go, Action duringFrame)
	{
		Input.SetButton("Fire1", true);
		Engine.Send(go, "OnMouseDown");
		Engine.Frame(duringFrame);
	}

	static void Release(GameObject go)
	{
		Input.SetButton("Fire1", false);
		Engine.Send(go, "OnMouseUp");
	}

	static void Touch(TouchPhase phase, Vector2 position)
	{
		Input.SetTouches(new Touch { phase = phase, position = position });
		Engine.Frame();
	}

	static void Run(float seconds = 6, bool untilIdle = true)
	{
		// Six seconds is 360 frames counted from the current frame. The do-while still runs at
		// least one frame for "wait:0".
		int end = Engine.frameCount + (int)Math.Round(seconds / Engine.Step);
		do
			Engine.Frame();
		while (Engine.frameCount < end && (Engine.Busy || !untilIdle));
		if (untilIdle)
			Engine.Frame(); // shows what the last coroutine changed
	}

	static GameObject Object(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	static GameObject Touchable(string name)
	{
		GameObject go = Object(name);
		// Only the first Collider is checked, and a disabled one makes the object untouchable.
		if (go.GetComponent<Collider>() is Collider c && c.enabled)
			return go;
		throw new ArgumentException(name + " cannot be touched");
	}

	/// <summary>
	/// Parsing uses the invariant culture, so "0.5" reads the same on every locale. Non-numeric
	/// text throws FormatException.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// "3" becomes int 3, "2.5" becomes float 2.5, and anything else stays a string.
	/// </summary>
	static object Argument(string s) =>
		int.TryParse(s, out int i) ? i : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : s;

	/// <summary>
	/// Covers public non-const static fields and public static properties, keyed like
	/// "bulletsNo.Bullets". Property getters run on every call.
	/// </summary>
	static Dictionary<string, string> Statics() =>
		watched.SelectMany(t => t.GetMembers(BindingFlags.Static | BindingFlags.Public))
			.Where(m => m is FieldInfo f && !f.IsLiteral || m is PropertyInfo)
			.ToDictionary(m => m.DeclaringType.Name + "." + m.Name, m => Format(m is FieldInfo f ? f.GetValue(null) : ((PropertyInfo)m).GetValue(null)));

	/// <summary>
	/// 0.33333 shows as "0.333" and 2f as "2".
	/// </summary>
	static string Format(object v) => v is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : v?.ToString() ?? "null";

	/// <summary>
	/// Name, activity and transform always appear. The other parts appear only when present:
	/// animation once one has played, sounds once any played, with a null clip shown as "-".
	/// </summary>
	public static string Describe(GameObject go)
	{
		Transform t = go.transform;
		var parts = new List<string> { $"  {go.name}: active {go.activeInHierarchy}, position {t.localPosition}, angles {t.localEulerAngles}, scale {t.localScale}" };
		if (go.GetComponent<Renderer>() is Renderer r)
			parts.Add($"renderer {(r.enabled ? "on" : "off")}" + (r is SpriteRenderer s ? " " + s.color : ""));
		if (go.GetComponent<Camera>() is Camera camera)
			parts.Add("size " + Format(camera.orthographicSize));
		if (go.GetComponent<Text>() is Text text)
			parts.Add($"text \"{text.text}\"");
		if (go.GetComponent<Animation>() is Animation a && a.lastPlayed != null)
			parts.Add($"animation {a.lastPlayed} (speed {Format(a[a.lastPlayed].speed)})");
		if (go.GetComponent<Animator>()?.lastState is string state)
			parts.Add("animator " + state);
		if (go.GetComponent<AudioSource>()?.played is List<AudioClip> sounds && sounds.Count > 0)
			parts.Add("sounds " + string.Join(" ", sounds.Select(c => c?.name ?? "-")));
		return string.Join(", ", parts);
	}
}
