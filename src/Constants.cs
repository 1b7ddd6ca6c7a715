/*
 * Fixed data for the 32-team tournament: the counts, team names that line up by index across the
 * two languages, and the group letters.
 */
using UnityEngine;
using System.Collections;

public class Constants {

	public const int TEAM_COUNT = 32;
	/// <summary>
	/// 48 is eight groups of four teams, each group playing its six pairings once (32 / 4 × 6).
	/// </summary>
	public const int MATCH_COUNT = 48;

	public static readonly string[] Teams_en = {
		"USA", "Spain", "Argentina", "France", "Australia", "Serbia", "Lithuania", "Greece",
		"Brazil", "Turkey", "Russia", "Croatia", "Slovenia", "Italy", "Germany", "China",
		"Canada", "Nigeria", "Angola", "Puerto Rico", "Venezuela", "Iran", "Japan", "Philippines",
		"Mexico", "New Zealand", "Senegal", "Poland", "Ukraine", "Finland", "Dominican Republic", "South Korea"
	};

	/// <summary>
	/// Same order as Teams_en, so index i is the same team in both lists.
	/// </summary>
	public static readonly string[] Teams_tr = {
		"ABD", "Ispanya", "Arjantin", "Fransa", "Avustralya", "Sirbistan", "Litvanya", "Yunanistan",
		"Brezilya", "Turkiye", "Rusya", "Hirvatistan", "Slovenya", "Italya", "Almanya", "Cin",
		"Kanada", "Nijerya", "Angola", "Porto Riko", "Venezuela", "Iran", "Japonya", "Filipinler",
		"Meksika", "Yeni Zelanda", "Senegal", "Polonya", "Ukrayna", "Finlandiya", "Dominik Cumhuriyeti", "Guney Kore"
	};

	/// <summary>
	/// Indexed by a team's group number, 0 to 7.
	/// </summary>
	public static readonly string[] Groups = { "A", "B", "C", "D", "E", "F", "G", "H" };
}
