using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the stand-in's one scene: one after another, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the menu as the start does and reads what it printed and shows.
static class Menu {

	static StringWriter log;

	public static MainManager Start(SystemLanguage language = SystemLanguage.English, bool keepPrefs = false){
		if (!keepPrefs) File.Delete("PlayerPrefs.txt");
		log = new StringWriter();
		Console.SetOut(log);
		return Engine.LoadMenu(language);
	}

	// What was printed since the last call.
	public static string Output(){
		string said = log.ToString();
		log.GetStringBuilder().Clear();
		return said;
	}

	public static string Do(params string[] lines){
		foreach (string line in lines) Engine.Do(line);
		return Output();
	}

	// The player's next match: played A to B, then its results shown.
	public static void Play(int goals, int against){
		Do("PlayNext", "score " + goals + " " + against, "PlayNext");
	}

	// Team5 chosen, then its three group matches played A to B.
	public static void PlayGroups(int goals, int against){
		Do("PlayNext", "Team5");
		for (int round = 0; round < 3; round++){
			if (round > 0) Do("PlayNext");
			Play(goals, against);
		}
	}

	public static bool Shown(string name){ return GameObject.Find(name).activeSelf; }
	public static string Text(string name){ return GameObject.Find(name).GetComponent<UILabel>().text; }
	public static string Sprite(string name){ return GameObject.Find(name).GetComponent<UISprite>().spriteName; }
}
