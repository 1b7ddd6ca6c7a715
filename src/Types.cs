/*
 * Plain data for the tournament: each team with its standing, each match between two teams, and
 * each group of four.
 */
using UnityEngine;
using System.Collections;

public class Types {

	public class Team {
		public int idx;
		public string name;
		public string flag;
		public int group;

		public int point;
		public int win;
		public int draw;
		public int lose;
		public int adv;
		public int gf;
		public int ga;

		public int value;

		/// <summary>
		/// value ranks teams by points, then by goal difference: 2 wins, 1 draw, 6 for and 3
		/// against give point 7, adv 3 and value 7003.
		/// </summary>
		public void CalculatePoint(){
			point = win * 3 + draw;
			adv = gf - ga;
			value = point * 1000 + adv;
		}
	}

	public class Match {
		public int group;
		public Team team1;
		public Team team2;
		/// <summary>
		/// -1 marks a match that has not been played yet.
		/// </summary>
		public int team1_goal = -1;
		public int team2_goal = -1;

		public Match(int group, Team team1, Team team2){
			this.group = group;
			this.team1 = team1;
			this.team2 = team2;
		}
	}

	public class Group {
		public Team team1;
		public Team team2;
		public Team team3;
		public Team team4;
	}
}
