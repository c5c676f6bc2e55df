/*
 * Reads an optional --unlimited-ammo flag, which counts only as the first argument, then a weapon
 * and its steps. With no weapon or an unknown one, it prints usage and loads every scene to list
 * its active parts with colliders, exiting 0 or 1. Otherwise it prints each step's report and
 * stops with 1 at the first ArgumentException.
 */
using System;
using System.Linq;
using UnityEngine;

// dotnet run --project example -- [--unlimited-ammo] WEAPON STEP...
bool unlimited = args.FirstOrDefault() == "--unlimited-ammo";
if (unlimited)
	args = args.Skip(1).ToArray();
if (args.Length == 0 || !Scenes.All.ContainsKey(args[0]))
{
	Console.WriteLine("usage: dotnet run --project example -- [--unlimited-ammo] WEAPON STEP...");
	Console.WriteLine("steps: NAME (tap), NAME@S (hold), NAME>TARGET (drag), NAME.Method[:arg], wait:S, ?NAME, swipe:X1,Y1:X2,Y2, scroll:D");
	foreach (string weapon in Scenes.All.Keys)
	{
		Host.Load(weapon);
		var parts = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null).Select(o => o.name);
		Console.WriteLine($"{weapon}: {string.Join(", ", parts)}");
	}
	return args.Length == 0 ? 0 : 1;
}
Host.Load(args[0], unlimited);
Console.WriteLine(args[0] + " loaded, counter: " + GameObject.Find("txt_bullets_num")?.GetComponent<UnityEngine.UI.Text>().text);
try
{
	foreach (string step in args.Skip(1))
		Console.WriteLine(Host.Play(step));
}
catch (ArgumentException e)
{
	Console.WriteLine(e.Message);
	return 1;
}
return 0;
