/*
 * xUnit tests for scene 0. Each restarts it through Host.Start after setting saved preferences,
 * then clicks and waits through Play. The checks cover tagged menus, button sprites, PlayerPrefs
 * keys, the audio listener and the positions of animated items. Together they exercise start-up
 * audio, the main menu and its store links, the music and sound toggles, the steering choice,
 * level selection with stars and locks, and the loading screen that leads into the chosen level.
 */
using UnityEngine;
using Xunit;

// The jobs of scene 0: start-up audio, main menu, settings, level selection and loading.
public class MenuTests : GameTest
{
    /// <summary>
    /// Returns the name of the first UISprite under the named button, which the tests use to read
    /// the on or off state of toggle buttons.
    /// </summary>
    static string Sprite(string button) => Find(button).GetComponentInChildren<UISprite>().spriteName;

    [Fact]
    public void SoundSavedOffPausesAudioAtStartButMusicOffDoesNot()
    {
        // A saved SoundStatus of 1 pauses all audio at start. A saved MusicStatus of 1 only sets
        // the listener volume to 0 and leaves audio running.
        PlayerPrefs.SetInt("SoundStatus", 1);
        Host.Start();
        Assert.True(AudioListener.pause);

        PlayerPrefs.SetInt("SoundStatus", 0);
        PlayerPrefs.SetInt("MusicStatus", 1);
        Host.Start();
        Assert.False(AudioListener.pause);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void MainMenuOpensLevelSelectionSettingsAndStoreAddresses()
    {
        Host.Start();
        // The rate and more-apps buttons are checked only by the URL prefixes they log, and then
        // Play replaces the main menu with level selection.
        Play("click RateUsButton", "click MoreAppsButton", "click PlayButton");
        Assert.Contains("OpenURL market://details?id=", Output);
        Assert.Contains("OpenURL market://search?q=", Output);
        Assert.NotNull(Tagged("LevelSelection"));
        Assert.Null(Tagged("MainMenu"));

        // Host.Start is called again to get a fresh main menu before the settings button is
        // tested.
        Host.Start();
        Play("click SettingButton");
        Assert.NotNull(Tagged("SettingMenu"));
        Assert.Null(Tagged("MainMenu"));
    }

    [Fact]
    public void MusicButtonMutesAndUnmutesAndALaterMenuShowsIt()
    {
        Host.Start();
        // Muting works through AudioListener.volume, and musicoff is set both on the child sprite
        // and as the pressed sprite. MusicStatus stores 1 for off and 0 for on.
        Play("click MusicButton");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("musicoff", Sprite("MusicButton"));
        Assert.Equal("musicoff", Find("MusicButton").GetComponent<UIButton>().pressedSprite);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus"));

        // Going through settings and back must rebuild the music button from the saved state, so
        // it still shows musicoff at volume 0.
        Play("click SettingButton", "click SettingBackButton");
        Assert.Equal("musicoff", Sprite("MusicButton"));
        Assert.Equal(0, AudioListener.volume);

        Play("click MusicButton");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("musicon", Sprite("MusicButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus"));
    }

    [Fact]
    public void MenuItemsSlideInAndFlaresSwingAlsoWhilePaused()
    {
        Host.Start();
        // After 3 seconds the title and the more-apps button have finished sliding to 0.6 and 1.1.
        Play("wait 3");
        Assert.Equal(0.6f, Find("Title").transform.position.y, 3);
        Assert.Equal(1.1f, Find("MoreAppsButton").transform.position.x, 3);

        Play("click PlayButton", "wait 3.1");
        Assert.Equal(0.7f, Find("Levels").transform.position.y, 3);
        Assert.Equal(0.12f, Find("Panel").transform.position.y, 3);
        Assert.Equal(-1.2f, Find("BackButton").transform.position.x, 3);

        // The flares are checked with timeScale at 0, so their swing must not depend on scaled
        // time. Positions are compared to one decimal at about 3.1 and 6.1 seconds.
        Host.Start();
        Time.timeScale = 0;
        Play("wait 3.1");
        Assert.Equal(0f, Find("LeftFlare").transform.position.x, 1);
        Assert.Equal(-0.4f, Find("RightFlare").transform.position.x, 1);
        Play("wait 3");
        Assert.Equal(-1.1f, Find("LeftFlare").transform.position.x, 1);
        Assert.Equal(1.0f, Find("RightFlare").transform.position.x, 1);
    }

    [Fact]
    public void SoundToggleBothWaysAndIsAppliedWhenTheMenuOpens()
    {
        Host.Start();
        // Turning sound off pauses the listener, shows soundoff and stores 1. Toggling again
        // reverses all three, and the on sprite is read from the UIImageButton.
        Play("click SettingButton", "click SoundButton");
        Assert.True(AudioListener.pause);
        Assert.Equal("soundoff", Sprite("SoundButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));

        Play("click SoundButton");
        Assert.False(AudioListener.pause);
        Assert.Equal("soundon", Find("SoundButton").GetComponent<UIImageButton>().normalSprite);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundStatus"));

        // Writing SoundStatus directly and reopening settings shows that the menu applies the
        // saved value when it opens and does not keep its last state.
        PlayerPrefs.SetInt("SoundStatus", 1);
        Play("click SettingBackButton", "click SettingButton");
        Assert.True(AudioListener.pause);
        Assert.Equal("soundoff", Sprite("SoundButton"));
    }

    [Fact]
    public void SteeringTypeIsSavedWithTheHighlighterOnItAndBackBringsOneMainMenu()
    {
        Host.Start();
        // UseSteering stores 2 and UseArrow stores 1, and the highlighter moves onto whichever
        // button was chosen.
        Play("click SettingButton", "click UseSteering");
        Assert.Equal(2, PlayerPrefs.GetInt("SteeringType"));
        Assert.Equal(Find("UseSteering").transform.position, Tagged("SettingHighLighter").transform.position);

        Play("click UseArrow");
        Assert.Equal(1, PlayerPrefs.GetInt("SteeringType"));
        Assert.Equal(Find("UseArrow").transform.position, Tagged("SettingHighLighter").transform.position);

        Play("click SettingBackButton");
        Assert.Null(Tagged("SettingMenu"));
        // Exactly one MainMenu must exist after going back, so the back button must not add a
        // duplicate menu.
        Assert.Single(GameObject.FindGameObjectsWithTag("MainMenu"));
    }

    [Fact]
    public void LevelSelectionShowsUnlockedLevelsWithStarsAndRefusesALockedOne()
    {
        // UnlockedLevels 1 opens levels 1 and 2. starsPerLevel is a comma list in level order, so
        // level 1 shows three stars, level 2 shows one star and level 3 shows the lock.
        PlayerPrefs.SetInt("UnlockedLevels", 1);
        PlayerPrefs.SetString("starsPerLevel", "3,1,0");
        Host.Start();
        Play("click PlayButton");
        Assert.True(Find("1").transform.FindChild("Star3").gameObject.activeSelf);
        Assert.True(Find("2").transform.FindChild("Open").gameObject.activeSelf);
        Assert.True(Find("2").transform.FindChild("Star1").gameObject.activeSelf);
        Assert.False(Find("2").transform.FindChild("Star2").gameObject.activeSelf);
        Assert.True(Find("3").transform.FindChild("Lock").gameObject.activeSelf);

        // Clicking locked level 3 leaves selectedLevel at 1. Clicking level 2 stores it as
        // CurrentLevel and keeps its scale animating while level 1's scale stays fixed.
        Play("click 3");
        Assert.Equal(1, Constants.selectedLevel);
        Play("click 2", "wait 0.2");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        float level1 = Find("1").transform.localScale.x, level2 = Find("2").transform.localScale.x;
        Play("wait 0.1");
        Assert.Equal(level1, Find("1").transform.localScale.x);
        Assert.NotEqual(level2, Find("2").transform.localScale.x);

        Play("click BackButton");
        Assert.NotNull(Tagged("MainMenu"));
        Assert.Null(Tagged("LevelSelection"));
    }

    [Fact]
    public void NextShowsTheLoadingScreenUntilTheChosenSceneReplacesIt()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        Host.Start();
        // With two levels unlocked, level 3 can be chosen. 0.05 seconds after Next, the loading
        // screen shows 30% as text and as fill 0.3 with the icon turned. About 0.2 seconds later
        // the chosen level has replaced both the loading screen and scene 0.
        Play("click PlayButton", "click 3", "click NextButton", "wait 0.05");
        Assert.Equal(3, Constants.scenetoload);
        Assert.Null(Tagged("LevelSelection"));
        var loading = Find("Loading(Clone)").transform;
        Assert.Equal("30%", loading.FindChild("LoadingProgress").GetComponent<UILabel>().text);
        Assert.Equal(0.3f, loading.FindChild("LoadingBar").GetComponent<UISprite>().fillAmount, 3);
        Assert.NotEqual(0f, loading.FindChild("LoadingIcon").localEulerAngles.z);

        Play("wait 0.2");
        Assert.Null(Find("Loading(Clone)"));
        Assert.Null(Find("StartGame"));
        Assert.NotNull(Tagged("GameManager"));
    }
}
