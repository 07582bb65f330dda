// The start: it does the engine's part. It builds the objects that loading the scene would,
// sends them Awake and Start, then plays the player's actions from standard input, one a line:
//   <object> <method> [argument]  sends that message: a button press, or OnMouseEnter,
//                                 OnMouseExit, OnMouseDown or OnTap to ResetButton
//   hold R, release R             holds or releases the R key
//   skip                          the viewer skips the next Unity ad
//   frames N                      N frames of 1/60 s
// At the end of input it sends OnApplicationQuit. Arguments Name=value set any serialized
// string field of the scene's objects, such as unityid= to leave Unity Ads out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
	public static void Main(string[] args)
	{
		Program.Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Program.Act(line);
		}
		Program.SendToAll("OnApplicationQuit");
	}

	public static void Start(string[] args)
	{
		Program.settings = new Dictionary<string, string>();
		foreach (string[] setting in Program.samples.Concat(args).Select(arg => arg.Split('=', 2)))
		{
			Program.settings[setting[0]] = setting[1];
		}
		Time.frameTime = 1f / 60f;
		SceneManager.Build = Program.Build;
		Program.Build();
	}

	public static void Act(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
		case "hold":
			Input.held.Add(Enum.Parse<KeyCode>(words[1]));
			return;
		case "release":
			Input.held.Remove(Enum.Parse<KeyCode>(words[1]));
			return;
		case "skip":
			Advertisement.skipNext = true;
			return;
		case "frames":
			for (int frame = int.Parse(words[1]); frame > 0; frame--)
			{
				Program.SendToAll("Update");
				MonoBehaviour.ResumeRoutines();
				Debug.Log("Flasher material: " + GameObject.Find("Flasher").GetComponent<MeshRenderer>().material?.name);
			}
			return;
		default:
			GameObject.Find(words[0]).SendMessage(words[1], words.ElementAtOrDefault(2));
			return;
		}
	}

	/// <summary>A scene load, first or again: the objects, then Awake to all, then Start.</summary>
	private static void Build()
	{
		GameObject flasher = new GameObject("Flasher");
		ChangingMAterial changingMaterial = flasher.AddComponent<ChangingMAterial>();
		changingMaterial.targetObj = flasher.AddComponent<MeshRenderer>();
		changingMaterial.mat1 = new Material { name = "Red" };
		changingMaterial.mat2 = new Material { name = "Blue" };
		GameObject resetButton = new GameObject("ResetButton");
		resetButton.AddComponent<MadSprite>();
		resetButton.AddComponent<ResetProfileScript>().resetOnRKey = true;
		GameObject[] scene = { Program.Make<AdInitialization>(), Program.Make<AdsManager>(), Program.Make<CallAds>(), Program.Make<VideoManager>(), flasher, resetButton };
		Array.ForEach(scene, gameObject => gameObject.SendMessage("Awake"));
		Array.ForEach(scene, gameObject => gameObject.SendMessage("Start"));
	}

	private static GameObject Make<T>() where T : MonoBehaviour, new()
	{
		GameObject gameObject = new GameObject(typeof(T).Name);
		T script = gameObject.AddComponent<T>();
		foreach (KeyValuePair<string, string> setting in Program.settings)
		{
			FieldInfo field = typeof(T).GetField(setting.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field != null && field.FieldType == typeof(string) && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
			{
				field.SetValue(script, setting.Value);
			}
		}
		return gameObject;
	}

	private static void SendToAll(string methodName)
	{
		foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			gameObject.SendMessage(methodName);
		}
	}

	private static readonly string[] samples = { "app_appid=sample-app", "BannerId=sample-banner", "InterstitialId=sample-interstitial", "admobRewardedVideoID=sample-rewarded", "unityid=1234567" };

	private static Dictionary<string, string> settings;
}
