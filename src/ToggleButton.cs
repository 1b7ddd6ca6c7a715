/*
 * A tap stores the opposite of MainManager's current flag under MUSIC or SOUND and asks
 * MainManager to CheckSound; only after that does it redraw the sprite, which reads the flag
 * again.
 */
using UnityEngine;
using System.Collections;

// The settings screen's sound toggles: toggle_on holds MUSIC, toggle_on2 SOUND.
public class ToggleButton : MonoBehaviour {

	bool IsMusic(){
		return gameObject.name == "toggle_on";
	}

	bool IsOn(){
		return IsMusic() ? MainManager.Instance.bMusic : MainManager.Instance.bSound;
	}

	public void UpdateButton(){
		GetComponent<UISprite>().spriteName = IsOn() ? "toggle_on" : "toggle_off";
	}

	void OnClick(){
		PlayerPrefs.SetInt(IsMusic() ? "MUSIC" : "SOUND", IsOn() ? 0 : 1);
		PlayerPrefs.Save();

		MainManager.Instance.CheckSound();
		UpdateButton();
	}
}
