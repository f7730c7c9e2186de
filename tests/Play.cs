using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from fresh state, as a new install, and plays through the start's
/// commands.</summary>
static class Play
{
	public static StringWriter Out;
	static string mFolder;
	static Dictionary<FieldInfo, object> mInitial;

	/// <summary>Statics go back to their first values: collections and objects new, arrays copied.</summary>
	static object Copy(object v) => v is Array a ? a.Clone() : v is null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType());

	public static void Fresh()
	{
		mInitial ??= new[] { typeof(GlobalVars), typeof(GameObject), typeof(Scenes) }
			.SelectMany(a => a.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
		foreach (var f in mInitial) f.Key.SetValue(null, Copy(f.Value));
		if (mFolder != null) Directory.Delete(mFolder, true);
		EasySave.folder = mFolder = Directory.CreateTempSubdirectory("eggs").FullName;
		Console.SetOut(Out = new StringWriter());
		Program.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (var c in commands) Program.Command(c);
	}

	public static GameObject Find(string name) => GameObject.Find(name);

	public static T Get<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

	/// <summary>The play panel, after the camera's opening.</summary>
	public static void PlayPanel() => Do("wait 2.1", "click Play", "wait 0.1");

	/// <summary>Level 1, sub-level sub, in trial, from the menu.</summary>
	public static InGameGenLab Level(int sub = 0)
	{
		Fresh();
		Do("wait 2.1", "click Play", "click Level1", "click SubLevel" + (sub + 1), "wait 0.1");
		return Get<InGameGenLab>("Plane");
	}

	public static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
}
