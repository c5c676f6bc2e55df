using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Static fields carry state between tests: they run one after another, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays steps through the example's host, as a user does from its command line.
static class Play
{
	public static void Load(string weapon, params string[] steps)
	{
		Host.Load(weapon);
		Steps(steps);
	}

	public static void Steps(params string[] steps)
	{
		foreach (string step in steps)
			Host.Play(step);
	}

	public static string Counter => GameObject.Find("txt_bullets_num").GetComponent<Text>().text;

	public static List<string> Sounds(string name) =>
		GameObject.Find(name).GetComponent<AudioSource>().played.Select(c => c?.name).ToList();

	public static IEnumerable<System.Type> Scripts(string name) =>
		GameObject.Find(name).GetComponents<MonoBehaviour>().Select(b => b.GetType());

	public static object Static(string type, string member)
	{
		System.Type t = typeof(guncontrol).Assembly.GetType(type);
		return t.GetField(member)?.GetValue(null) ?? t.GetProperty(member).GetValue(null);
	}
}
