/*
 * Builds each weapon's scene from bare GameObjects named as the game's scripts look them up. All
 * maps a weapon name to a builder. Build runs that builder, then Wire fills the behaviours' empty
 * public fields, reading the objects back from Engine.Objects. The builders stack on shared
 * helpers: Obj makes a named object, Part adds what a touched part needs, Screen adds the camera
 * and counter, and Gun adds the body with its effects. Builders are run between the engine's
 * BeginScene and EndScene, as Host.Load does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The weapons' scenes: the objects that their scripts find by name, with their components, parents,
// tags and the values that the engine's inspector would hold.
public static class Scenes
{
	/// <summary>
	/// Its keys are the weapon names Program accepts and lists. Each builder only creates objects;
	/// wiring and activation come afterwards.
	/// </summary>
	public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
	{
		["p226"] = () => Pistol("p226_", "p226_", typeof(p226_trigger), typeof(p226_reload_script), typeof(p226_back_trigger),
			typeof(p226_lock_script), typeof(p226_clip_script), typeof(p226_bullets)),
		["p238"] = () => Pistol("p238_028_", "p238_", typeof(p238_trigger), typeof(p238_reload_script), typeof(p238_back_trigger),
			typeof(p238_lock_script), typeof(p238_clip_script), typeof(p238_bullets)),
		["sig556"] = () => Rifle(typeof(trigger_script_556), typeof(reload_script_556), typeof(clip_script_556), typeof(lock_script_556), typeof(bullets_s556)),
		["m40"] = () =>
		{
			// m40 reuses lock_script_556 as its safety and adds rel_panel, clip_button and
			// Drska_Levo to the rifle body.
			GameObject m = Rifle(typeof(trigger_script_m40), typeof(reload_script_m40), typeof(clip_script_m40), typeof(lock_script_556), typeof(bullets_m40));
			Obj("rel_panel", m, typeof(Animation));
			Obj("clip_button", m, typeof(Animation));
			Part("Drska_Levo", m, typeof(gunstock));
		},
		["tommy"] = () => Rifle(typeof(trigger_script_tomp), typeof(reload_script_tomp), typeof(clip_script_tomp), null, typeof(bulletStomp)),
		["g36c"] = () =>
		{
			// A null safety makes Rifle skip "lock". The lock comes separately as xm8_027_lock
			// with xm8_lock.
			GameObject m = Rifle(typeof(trigger_script_g36c), typeof(reload_script_556), typeof(clip_script_556), null, typeof(bullets_s556));
			Obj("rel_panel", m, typeof(Animation));
			Part("xm8_027_lock", m, typeof(xm8_lock));
		},
		["xm8"] = () =>
		{
			GameObject m = Gun();
			Part("xm8_027_trigger", m, typeof(xm8_trigger));
			Part("xm8_027_reload_part", m, typeof(xm8_reload_script));
			Part("xm8_027_clip_button", m, typeof(xm8_clip_button));
			Obj("xm8_027_clip_full", m, typeof(Animation), typeof(AudioSource));
			Part("xm8_027_lock", m, typeof(xm8_lock));
			Part("xm8_027_gunstock", m, typeof(xm8_gunstock));
			Obj("xm8_gui_bullets", null, typeof(xm8_bullets));
		},
		["revolver"] = Revolver,
		["flare"] = () =>
		{
			GameObject m = Gun();
			// The BoxCollider lets Cev be the target of a drag step ("Granata>Cev"), which hands
			// the collider to OnTriggerEnter.
			Obj("Cev", m, typeof(Animation), typeof(Animator), typeof(BoxCollider)).tag = "cev";
			Part("Otvarac", m, typeof(barrelS));
			Part("Granata", null, typeof(DragObject)).GetComponent<DragObject>().FlarePistol = true;
			// gPart starts with its renderer switched off.
			Obj("gPart", m, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
			Part("Oroz", m, typeof(orozS));
			Obj("Smoke", m, typeof(ParticleSystem));
			Part("trigger", m, typeof(triggerS));
			Obj("Ring", m, typeof(swingRing));
		},
		["musket"] = Musket,
		["shotgun"] = () =>
		{
			Screen();
			Part("Granata", null, typeof(DragObject)).GetComponent<DragObject>().leverAction = true;
			Obj("LoadingGate1", null, typeof(Animator));
			Obj("gui_bullets", null, typeof(bulletsNo));
			Part("gizmo", null, typeof(gizmoShotgun));
			Obj("Cev", null, typeof(BoxCollider)).tag = "cev";
		},
		["spas"] = () =>
		{
			Screen();
			Obj("gui_bullets", null, typeof(spas_bullets));
			Part("sp_010_reload_part_left", null, typeof(sp_reload_left_script));
		},
		["vulcan"] = () =>
		{
			Screen();
			Obj("gui_bullets", null, typeof(bullets_vul));
			Obj("Cylindar", null, typeof(vulcan_cyl), typeof(AudioSource));
		},
		["capball"] = () =>
		{
			Screen();
			GameObject bullet = Part("bullet", null, typeof(bullet_in_f));
			// The original is kept inactive as a template, so only the copy made by Instantiate
			// takes part in the frames. Both exist before Wire runs, so both get wired.
			bullet.SetActive(false);
			((GameObject)UnityEngine.Object.Instantiate(bullet, Vector3.zero, Quaternion.identity)).SetActive(true);
			Part("rod", null, typeof(rod_f));
			Part("backtrigger", null, typeof(backtrigger_f));
		},
		["m203"] = () =>
		{
			Screen();
			Part("Drska_Levo", null, typeof(gunstock)).GetComponent<gunstock>().m203 = true;
		},
		["menu"] = () =>
		{
			// The menu has no Screen: its camera does not shake and it has no counter text.
			Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
			Obj("_LNG", null, typeof(TextManager));
			GameObject menu = Obj("Menu", null);
			foreach (string key in new[] { "PLAY", "SETTINGS", "UNLIMITED_AMMO" })
				Obj("txt_" + key, menu, typeof(Text), typeof(tx_LOC)).GetComponent<Text>().text = key;
			Obj("Swipe", null, typeof(_swipe));
			Obj("Logo", null, typeof(_rotate));
			Obj("cev", null, typeof(cev));
			Obj("gunshake", null, typeof(Animator), typeof(gunshake));
		},
	};

	public static void Build(string weapon)
	{
		// An unknown name throws KeyNotFoundException, so Program checks All first. Wire must
		// follow the builder so that it sees every object.
		All[weapon]();
		Wire();
	}

	/// <summary>
	/// part prefixes the touched parts and gui prefixes the counter. For p238, "p238_028_" gives
	/// p238_028_trigger and "p238_" gives p238_gui_bullets. hammer becomes back_trigger, safety
	/// becomes lock and clip becomes clip_empty.
	/// </summary>
	static void Pistol(string part, string gui, Type trigger, Type reload, Type hammer, Type safety, Type clip, Type bullets)
	{
		GameObject master = Gun();
		Part(part + "trigger", master, trigger);
		Part(part + "reload_part", master, reload);
		Part(part + "back_trigger", master, hammer);
		Part(part + "lock", master, safety);
		Part(part + "clip_empty", master, clip);
		Obj(gui + "gui_bullets", null, bullets);
		Obj("SoundEff", null, typeof(SoundEff), typeof(AudioSource));
	}

	static void Revolver()
	{
		Screen();
		GameObject body = Obj("Revolver", null, typeof(Animation));
		Obj("eff_pucaj", body, typeof(ParticleSystem));
		Obj("trigger", body, typeof(SW_629_eff));
		GameObject chamber = Part("chamber", body, typeof(chamber3d));
		GameObject cylinder = Obj("cylinder", chamber, typeof(Spinning));
		// Creates 24 sprites under the cylinder: metak1 to metak6, then buletUsed, bullet and
		// shell, each numbered 1 to 6.
		foreach (string sprite in new[] { "metak", "buletUsed", "bullet", "shell" })
			for (int i = 1; i <= 6; i++)
				Obj(sprite + i, cylinder, typeof(SpriteRenderer));
		guncontrol gun = Obj("gun", body, typeof(guncontrol), typeof(AudioSource)).GetComponent<guncontrol>();
		// The gun starts with six rounds, and its GlavniGO field points at the revolver's body.
		gun.bulletnumberInt = 6;
		gun.GlavniGO = body;
		lockSC latch = Part("otvarac", body, typeof(lockSC)).GetComponent<lockSC>();
		latch.lockRotate = true;
		latch.chamberObj = chamber;
		Part("Oroz", body, typeof(backtriger));
		GameObject okidac = Part("okidac", body, typeof(trigerscript));
		// The trigger script's triggerObj is the okidac object itself.
		okidac.GetComponent<trigerscript>().triggerObj = okidac;
		Obj("Indicator", body, typeof(SpriteRenderer));
		Obj("CockInd", body);
		Obj("EmptObj", body);
		// Two DragObjRev parts: one flagged single, one flagged moon.
		Part("metak", null, typeof(DragObjRev)).GetComponent<DragObjRev>().single = true;
		Part("moon", null, typeof(DragObjRev)).GetComponent<DragObjRev>().moon = true;
		Obj("Clip moon_0", null, typeof(Animation));
		Obj("metakdummy", null, typeof(Animation));
		Obj("Cev", body, typeof(BoxCollider)).tag = "cev";
	}

	static void Musket()
	{
		Screen();
		GameObject telo = Obj("Telo", null);
		Part("Puska", telo, typeof(rifleRotate));
		Obj("Usta", telo, typeof(BoxCollider)).tag = "cev";
		Obj("Pan", telo, typeof(BoxCollider)).tag = "cap";
		Part("Sipka", telo, typeof(sipkaFlint));
		Part("OrozFlint", telo, typeof(orozFlint));
		Obj("Tips", null, typeof(showTips));
		Obj("GO_To_Transform", null);
		var hints = new List<string>();
		foreach (GameObject go in new[] { Part("Barut", null, typeof(DragBarut)), Part("Zrno", null, typeof(DragBall), typeof(SpriteRenderer)), Part("Kapisla", null, typeof(DragCap)) })
		{
			// Relies on the drag script being the first MonoBehaviour on the object. GetFields()
			// sees only its public instance fields.
			MonoBehaviour script = go.GetComponents<MonoBehaviour>()[0];
			foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(Vector2) && f.Name.StartsWith("help")))
			{
				// Each hint has a place of its own, so the marker tells which step is missing.
				if (!hints.Contains(f.Name))
					hints.Add(f.Name);
				// Places are numbered in the order names first appear across the three scripts.
				// The first new name gets (1, 1) and the second (2, 1); a name met again in a
				// later script reuses its earlier place.
				f.SetValue(script, new Vector2(hints.IndexOf(f.Name) + 1, 1));
			}
		}
	}

	static GameObject Rifle(Type trigger, Type reload, Type clip, Type safety, Type bullets)
	{
		// Returns the body so that builders such as m40 and g36c can hang extra parts on it.
		GameObject master = Gun();
		Part("trigger", master, trigger);
		Part("rel_button", master, reload);
		Part("clip_full", master, clip);
		if (safety != null)
			Part("lock", master, safety);
		Obj("gui_bullets", null, bullets);
		return master;
	}

	// The screen and the body of a firearm with its effects; returns the body.
	static GameObject Gun()
	{
		Screen();
		GameObject master = Obj("MasterParent", null, typeof(Animation));
		Obj("eff_pucaj", master, typeof(ParticleSystem));
		Obj("Meci", master, typeof(ParticleSystem));
		Obj("Metak11", master, typeof(SpriteRenderer));
		Obj("Caure", master, typeof(ParticleSystem));
		Obj("Caura11", master, typeof(SpriteRenderer));
		return master;
	}

	// The camera, which shakes, and the round counter.
	static void Screen()
	{
		Obj("Main Camera", null, typeof(Camera), typeof(shakeRotate)).tag = "MainCamera";
		Obj("txt_bullets_num", null, typeof(Text));
	}

	static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		// A null parent makes a root object. Components are added in the order given, and Engine
		// calls an object's behaviours in that order.
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// A part the user touches: a collider, with the animation and sound components the scripts use.
	static GameObject Part(string name, GameObject parent, params Type[] scripts) =>
		Obj(name, parent, new[] { typeof(BoxCollider), typeof(Animation), typeof(Animator), typeof(AudioSource) }.Concat(scripts).ToArray());

	// Fills what the inspector would: each sound clip named after its field, each audio source field
	// with a source of its own, and each object field with the scene's object of that name.
	static void Wire()
	{
		// ToList fixes the object list first, because AudioSource fields create new objects during
		// the loop. Those new objects are not wired themselves. Only public reference fields that
		// are still null get filled; set values are kept.
		foreach (MonoBehaviour mb in Engine.Objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()))
			foreach (FieldInfo f in mb.GetType().GetFields().Where(f => f.GetValue(mb) == null))
			{
				if (f.FieldType == typeof(AudioClip))
					f.SetValue(mb, new AudioClip(f.Name));
				else if (f.FieldType == typeof(AudioSource))
					f.SetValue(mb, Obj(f.Name, mb.gameObject, typeof(AudioSource)).GetComponent<AudioSource>());
				else if (f.FieldType == typeof(GameObject))
					f.SetValue(mb, Engine.Objects.FirstOrDefault(o => o.name == f.Name));
			}
	}
}
