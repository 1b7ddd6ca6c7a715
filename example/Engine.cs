// The start: the engine's part for the menu scene. It loads the menu, sends Start, taps objects,
// hands MainManager the Game scene's result, and prints what changed on the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Engine {

	static Dictionary<string, string> screen = new Dictionary<string, string>();

	public static MainManager LoadMenu(SystemLanguage language){
		Application.systemLanguage = language;
		Application.LoadLevel("Menu");
		screen.Clear();

		GameObject menuScript = new GameObject("MenuScript");
		MainManager manager = menuScript.AddComponent<MainManager>();
		for (int i = 1; i <= Constants.TEAM_COUNT; i++){
			GameObject team = GameObject.Find("Team" + i);
			team.GetComponent<UISprite>().spriteName = "flag" + i;
			team.AddComponent<TeamButton>();
		}
		menuScript.SendMessage("Start");
		return manager;
	}

	// A public method of MainManager is sent to it, `score A B` ends the player's match A to B
	// (the Game scene's part), any other line taps the object of that name.
	public static void Do(string line){
		string name = line.Trim();
		string[] words = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 3 && words[0] == "score"){
			MainManager.Instance.m_MyMatch.team1_goal = int.Parse(words[1]);
			MainManager.Instance.m_MyMatch.team2_goal = int.Parse(words[2]);
			MainManager.Instance.SetView();
		} else if (typeof(MainManager).GetMethod(name, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null){
			MainManager.Instance.SendMessage(name);
		} else if (name != ""){
			GameObject.Find(name).SendMessage("OnClick");
		}
	}

	static void Show(string key, string value, string line){
		string before;
		if (screen.TryGetValue(key, out before) ? before != value : value != "shown" && value != ""){
			Console.WriteLine(line);
		}
		screen[key] = value;
	}

	public static void PrintChanges(){
		foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))){
			Show("active " + obj.name, obj.activeSelf ? "shown" : "hidden", "  " + (obj.activeSelf ? "shown: " : "hidden: ") + obj.name);
		}
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))){
			Show("text " + label.gameObject.name, label.text ?? "", "  " + label.gameObject.name + " = " + label.text);
		}
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(UISprite))){
			Show("sprite " + sprite.gameObject.name, sprite.spriteName ?? "", "  " + sprite.gameObject.name + " sprite = " + sprite.spriteName);
		}
	}

	public static void Main(string[] args){
		LoadMenu(Enum.Parse<SystemLanguage>(args.Length > 0 ? args[0] : "English", true));
		PrintChanges();
		string line;
		while ((line = Console.ReadLine()) != null){
			Console.WriteLine("> " + line);
			try {
				Do(line);
			} catch (Exception e){
				Console.WriteLine("Exception: " + e.Message);
			}
			PrintChanges();
		}
	}
}
