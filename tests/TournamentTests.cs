/*
 * Plays the tournament through the menu as a player would: the team pick and group draw, the group
 * rounds with their scoring and ranking, the knockout pairings, and the endings in a win, a loss
 * or an early exit. The tests are driven by Menu.Play and Menu.PlayGroups, which chain PlayNext
 * and score lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentTests {

	static Types.Team Winner(Types.Match match){
		// Gives the winner by the two scores; a tie counts for team1.
		return match.team1_goal >= match.team2_goal ? match.team1 : match.team2;
	}

	[Fact]
	public void TappingATeamDrawsEightGroupsAndShowsThePlayersGroup(){
		MainManager manager = Menu.Start();
		Menu.Do("PlayNext");
		Assert.True(Menu.Shown("Teams"));
		Assert.False(Menu.Shown("Menu"));

		// Tapping Team5 picks index 4, since the buttons are numbered from 1.
		Menu.Do("Team5");
		Assert.Equal(4, manager.iSelectedTeam);
		Assert.Equal(Constants.Teams_en[4], manager.strSelectedTeam);
		Assert.Equal(manager.strSelectedTeam, manager.m_MyTeam.name);
		Assert.True(Menu.Shown("Groups"));
		Assert.False(Menu.Shown("Teams"));

		List<Types.Team> drawn = new List<Types.Team>();
		for (int g = 0; g < 8; g++){
			Types.Team[] group = { manager.Groups[g].team1, manager.Groups[g].team2, manager.Groups[g].team3, manager.Groups[g].team4 };
			Assert.All(group, team => Assert.Equal(g, team.group));
			drawn.AddRange(group);

			Types.Match[] matches = manager.Matches.Where(match => match.group == g).ToArray();
			Assert.Equal(6, matches.Length);
			for (int a = 0; a < 4; a++){
				for (int b = a + 1; b < 4; b++){
					// Each of a group's six pairings must occur exactly once, in either order.
					Assert.Single(matches, match => (match.team1 == group[a] && match.team2 == group[b]) || (match.team1 == group[b] && match.team2 == group[a]));
				}
			}
		}
		// 32 distinct teams across the groups means each team was drawn into exactly one group.
		Assert.Equal(Constants.TEAM_COUNT, drawn.Distinct().Count());
		Assert.Equal(Constants.MATCH_COUNT, manager.Matches.Length);

		Assert.Equal("GROUP " + Constants.Groups[manager.m_MyTeam.group], Menu.Text("Label - Group"));
		string row = new[] { "1", "2", "3", "4" }.Single(i => Menu.Text("Label - Team" + i) == manager.strSelectedTeam);
		// The player's row is told apart only by its label colour, checked here by one byte.
		Assert.Equal(181, GameObject.Find("Label - Team" + row).GetComponent<UILabel>().color.b);
	}

	[Fact]
	public void PlayNextWithAMatchWaitingLoadsTheGameWithThePlayersTeamFirst(){
		MainManager manager = Menu.Start();
		Menu.Do("PlayNext", "Team5");

		string said = Menu.Do("PlayNext");
		Assert.Contains("AdMob: destroy banner", said);
		Assert.True(Menu.Shown("Match"));
		Assert.False(Menu.Shown("Groups"));
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(manager.strSelectedTeam, manager.m_MyMatch.team1.name);
		Assert.StartsWith(manager.LimitString(manager.strSelectedTeam) + "   -   ", Menu.Text("Label -  Match1"));

		// The score line ends the player's match as the Game scene would, and it brings back the
		// group table.
		Menu.Do("score 2 1");
		Assert.True(Menu.Shown("Groups"));
		Assert.False(Menu.Shown("Match"));
		Assert.Equal(2, manager.m_MyMatch.team1_goal);
		Assert.Equal(1, manager.m_MyMatch.team2_goal);
	}

	[Fact]
	public void GroupRoundsScoreTheMatchesRankTheGroupsAndLeadToTheKnockouts(){
		MainManager manager = Menu.Start();
		Menu.Do("PlayNext", "Team5");
		Menu.Play(3, 1);

		Assert.Equal(320, manager.iScore);
		Assert.Equal("LAST RESULTS", Menu.Text("Label - Next"));
		string row = new[] { "1", "2", "3", "4" }.Single(i => Menu.Text("Label - Team" + i) == manager.strSelectedTeam);
		Assert.Equal("3", Menu.Text("Label - Point" + row));
		Assert.Equal("1", Menu.Text("Label - Win" + row));
		Assert.Equal("2", Menu.Text("Label - Adv" + row));
		// Matches runs group by group, six matches per group. After round one, only the first two
		// of each six have goals; the rest keep −1.
		Assert.All(manager.Matches.Where((match, i) => i % 6 < 2), match => Assert.NotEqual(-1, match.team1_goal));
		Assert.All(manager.Matches.Where((match, i) => i % 6 >= 2), match => Assert.Equal(-1, match.team1_goal));
		Assert.All(manager.Groups, group => Assert.True(group.team1.value >= group.team2.value && group.team2.value >= group.team3.value && group.team3.value >= group.team4.value));

		Menu.Do("PlayNext");
		Assert.Equal("NEXT MATCHES", Menu.Text("Label - Next"));
		// PlayNext moves the index to 2, where round two's pair starts in each group's six.
		Assert.Equal(2, manager.iMatchIndex);
		Assert.Contains(" -   ", Menu.Text("Label -  Match1"));

		Menu.Play(3, 1);
		Menu.Do("PlayNext");
		Menu.Play(3, 1);
		Assert.Equal(MainManager.GameState.Round16, manager.m_GameState);
		Assert.Equal("9", Menu.Text("Label - Point1"));
		// Three wins put the player's team at the top of its group with 9 points.
		Assert.Same(manager.m_MyTeam, manager.Groups[manager.m_MyTeam.group].team1);
	}

	[Fact]
	public void AResultCountsForThePlayersTeamFirstOnly(){
		MainManager manager = Menu.Start();
		manager.strSelectedTeam = "Mine";
		Types.Team mine = new Types.Team { name = "Mine" };
		Types.Team other = new Types.Team { name = "Other" };

		// A 2–2 draw scores 100 and gives each team one draw.
		manager.SetMatchScore(new Types.Match(0, mine, other) { team1_goal = 2, team2_goal = 2 });
		Assert.Equal(100, manager.iScore);
		Assert.Equal(1, mine.point);
		Assert.Equal(1, other.draw);

		// A 0–3 loss takes 30 off, leaving 70. Mine now has 2 goals for and 5 against, so adv is
		// −3, and other has a draw and a win, 4 points.
		manager.SetMatchScore(new Types.Match(0, mine, other) { team1_goal = 0, team2_goal = 3 });
		Assert.Equal(100 - 30, manager.iScore);
		Assert.Equal(-3, mine.adv);
		Assert.Equal(4, other.point);

		// With mine listed second, its 5–0 win changes the standings but not iScore: only a match
		// with the player's team first counts for the score.
		manager.SetMatchScore(new Types.Match(0, other, mine) { team1_goal = 0, team2_goal = 5 });
		Assert.Equal(70, manager.iScore);
		Assert.Equal(4, mine.point);
	}

	[Fact]
	public void SortGroupRanksByPointsThenGoalDifference(){
		MainManager manager = Menu.Start();
		Types.Team[] teams = {
			new Types.Team { name = "draw", draw = 1 },
			new Types.Team { name = "win by one", win = 1, gf = 1 },
			new Types.Team { name = "loss", lose = 1, ga = 1 },
			new Types.Team { name = "win by three", win = 1, gf = 3 }
		};
		foreach (Types.Team team in teams) team.CalculatePoint();
		Types.Group group = new Types.Group { team1 = teams[0], team2 = teams[1], team3 = teams[2], team4 = teams[3] };

		// The values are: draw 1000, win by one 3001, loss −1, win by three 3003. Sorted from high
		// to low, that is 3003, 3001, 1000, −1.
		manager.SortGroup(group);

		Assert.Equal(new[] { "win by three", "win by one", "draw", "loss" }, new[] { group.team1.name, group.team2.name, group.team3.name, group.team4.name });
	}

	[Fact]
	public void KnockoutsPairGroupWinnersWithTheNeighboursRunnersUpAndCarryTheWinnersToAWonFinal(){
		MainManager manager = Menu.Start();
		Menu.PlayGroups(3, 1);
		Types.Group[] groups = manager.Groups;

		Menu.Do("PlayNext");
		Assert.True(Menu.Shown("Round16"));
		Assert.Equal("ROUND OF 16", Menu.Text("Label - Group"));
		// Match k puts group 2k's winner against group 2k+1's runner-up, and match 4+k does the
		// reverse; for k = 0 that is A1 v B2 and B1 v A2.
		for (int k = 0; k < 4; k++){
			Assert.Same(groups[2 * k].team1, manager.Matches[k].team1);
			Assert.Same(groups[2 * k + 1].team2, manager.Matches[k].team2);
			Assert.Same(groups[2 * k + 1].team1, manager.Matches[4 + k].team1);
			Assert.Same(groups[2 * k].team2, manager.Matches[4 + k].team2);
		}

		foreach (string round in new[] { "QUARTER-FINAL", "SEMI-FINAL", "FINAL MATCH" }){
			Menu.Play(4, 1);
			Types.Team[] winners = manager.Matches.Select(Winner).ToArray();
			Menu.Do("PlayNext");
			Assert.Equal(round, Menu.Text("Label - Group"));
			// The winners of each round, in match order, fill the next round's matches two by two:
			// winners 0 and 1 meet first, and so on.
			Assert.Equal(winners, manager.Matches.SelectMany(match => new[] { match.team1, match.team2 }));
		}
		Assert.True(Menu.Shown("Final"));

		// Winning the final opens the end popup with its effect. Start deleted the prefs, so 3760
		// beats the empty best and is saved.
		Menu.Play(4, 1);
		Assert.True(Menu.Shown("Endpopup"));
		Assert.True(Menu.Shown("fx_effect"));
		Assert.Equal("YOU WIN!", Menu.Text("Label - End Result"));
		Assert.Equal("3760", Menu.Text("Label - End Score"));
		Assert.Equal(3760, PlayerPrefs.GetInt("HIGHSCORE", 0));

		manager = Menu.Start();
		Menu.PlayGroups(3, 1);
		Menu.Do("PlayNext");
		// A 2–2 draw in the round of 16 still carries the player's team on, and its match is among
		// the next round's.
		Menu.Play(2, 2);
		Menu.Do("PlayNext");
		Assert.Contains(manager.m_MyTeam, manager.Matches.SelectMany(match => new[] { match.team1, match.team2 }));
		Assert.Contains(manager.m_MyMatch, manager.Matches);
	}

	[Fact]
	public void ATeamThatDidNotQualifyOrLostAKnockoutEndsTheGame(){
		MainManager manager = Menu.Start(SystemLanguage.Turkish);
		// Three 0–3 losses leave the player out of the knockouts, and the next PlayNext ends the
		// game.
		Menu.PlayGroups(0, 3);
		Menu.Do("PlayNext");
		Assert.False(manager.bPlayoff);
		Assert.True(Menu.Shown("Endpopup"));
		Assert.Equal("KAYBETTIN", Menu.Text("Label - End Result"));

		manager = Menu.Start();
		Menu.PlayGroups(3, 1);
		Menu.Do("PlayNext");
		// Losing a knockout hides the play button and ends the game; with no best saved, the run's
		// score becomes the best.
		Menu.Play(0, 1);
		Assert.False(Menu.Shown("btn_play"));
		Assert.True(Menu.Shown("Endpopup"));
		Assert.Equal("YOU LOST", Menu.Text("Label - End Result"));
		Assert.Equal(manager.iScore, PlayerPrefs.GetInt("HIGHSCORE", 0));
	}

	[Fact]
	public void AScoreThatDoesNotBeatTheSavedBestShowsIt(){
		Menu.Start();
		Menu.PlayGroups(3, 1);
		Menu.Do("PlayNext");
		Menu.Play(0, 1);
		int best = PlayerPrefs.GetInt("HIGHSCORE", 0);

		// The prefs file is kept, so the manager starts with the best from the first run.
		MainManager manager = Menu.Start(SystemLanguage.English, true);
		Assert.Equal(best, manager.iHighScore);
		Menu.PlayGroups(0, 3);
		Menu.Do("PlayNext");
		// This run's 0 does not beat the best, so the best is shown beside it and stays saved.
		Assert.Equal("0", Menu.Text("Label - End Score"));
		Assert.True(Menu.Shown("Label - Best Score"));
		Assert.Equal("BEST SCORE: " + best, Menu.Text("Label - Best Score"));
		Assert.Equal(best, PlayerPrefs.GetInt("HIGHSCORE", 0));
	}
}
