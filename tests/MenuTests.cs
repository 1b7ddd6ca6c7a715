/*
 * Checks the menu's start: which screens show, the texts, sprites and team names chosen by the
 * device language, and the sound toggles kept from one run to the next.
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void StartShowsTheMenuAndHidesEveryOtherScreen(){
		MainManager manager = Menu.Start();

		Assert.True(Menu.Shown("Menu"));
		// Every screen other than the menu starts hidden, and so does the restore button.
		foreach (string screen in new[] { "Teams", "Groups", "Round16", "Quarter", "Semi", "Final", "Match", "Endpopup", "Settings", "btn_restore" }){
			Assert.False(Menu.Shown(screen), screen);
		}
		Assert.True(Menu.Shown("btn_noads"));
		for (int i = 0; i < Constants.TEAM_COUNT; i++){
			Assert.Equal(Constants.Teams_en[i], manager.Teams[i].name);
			// Team index i, counted from 0, carries the flag numbered i + 1, as the Team buttons
			// are numbered from 1.
			Assert.Equal("flag" + (i + 1), manager.Teams[i].flag);
		}
		Assert.Contains("AdMob: show banner", Menu.Output());
	}

	[Fact]
	public void TheDeviceLanguagePicksTextsSpritesAndTeamNames(){
		// The English start's share text is kept to show that the Japanese start picks a different
		// one.
		string share = Menu.Start().strShare;
		MainManager manager = Menu.Start(SystemLanguage.Turkish);
		Assert.Equal("SKOR", Menu.Text("Label - Score Text"));
		Assert.Equal("TAKIM SEC", Menu.Text("Label - Choose Team"));
		Assert.Equal("menu_Turkish", Menu.Sprite("title"));
		Assert.Equal(Constants.Teams_tr[9], manager.Teams[9].name);
		Assert.False(manager.bForJapan);

		manager = Menu.Start(SystemLanguage.Japanese);
		Assert.True(manager.bForJapan);
		Assert.Equal("SCORE", Menu.Text("Label - Score Text"));
		Assert.Equal("moregames_ja", Menu.Sprite("btn_more"));
		Assert.NotEqual(share, manager.strShare);
		// A Japanese start still uses the English team names; Constants holds only English and
		// Turkish lists.
		Assert.Equal(Constants.Teams_en[9], manager.Teams[9].name);

		manager = Menu.Start();
		Assert.Equal("CHOOSE TEAM", Menu.Text("Label - Choose Team"));
		// English sets no title sprite, so the stub sprite keeps its starting null.
		Assert.Null(Menu.Sprite("title"));
		Assert.Equal("GROUP ", manager.strGroup);
	}

	[Fact]
	public void TheTogglesSwitchMusicAndSoundAndTheNextStartKeepsThem(){
		MainManager manager = Menu.Start();
		// Music starts at half volume and sound at full volume (1), as the later checks show.
		Assert.Equal(0.5f, manager.m_MusicSource.volume);

		Menu.Do("toggle_on");
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", 1));
		Assert.Equal(0f, manager.m_MusicSource.volume);
		Assert.Equal("toggle_off", Menu.Sprite("toggle_on"));
		Menu.Do("toggle_on");
		Assert.Equal(0.5f, manager.m_MusicSource.volume);
		Assert.Equal("toggle_on", Menu.Sprite("toggle_on"));

		Menu.Do("toggle_on2");
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
		Assert.Equal(0f, manager.m_SoundSource.volume);
		Menu.Do("toggle_on2");
		Assert.Equal(1f, manager.m_SoundSource.volume);

		Menu.Do("toggle_on2");
		// The third tap leaves sound off. This restart keeps the prefs file, so it reads SOUND = 0
		// and starts muted.
		manager = Menu.Start(SystemLanguage.English, true);
		Assert.False(manager.bSound);
		Assert.Equal(0f, manager.m_SoundSource.volume);
		Assert.Equal("toggle_off", Menu.Sprite("toggle_on2"));
		Assert.Equal(0.5f, manager.m_MusicSource.volume);
	}

	[Fact]
	public void InstanceIsTheSceneMainManager(){
		Menu.Start();
		// The second start destroys the first scene, so Instance must follow the new manager.
		MainManager manager = Menu.Start();
		Assert.Same(manager, MainManager.Instance);
	}
}
