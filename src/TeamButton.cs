using UnityEngine;
using System.Collections;

// The team screen's Team1 to Team32: a tap chooses that team and goes on to the group draw.
public class TeamButton : MonoBehaviour {

	void OnClick(){
		MainManager manager = MainManager.Instance;
		manager.iSelectedTeam = int.Parse(gameObject.name.Substring("Team".Length)) - 1;
		manager.strSelectedTeam = manager.Teams[manager.iSelectedTeam].name;
		manager.PlayNext();
	}
}
