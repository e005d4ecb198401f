/*
 * xUnit tests for the gameplay scene's HUD and menus, map pointers, enemy, siren lights, waypoint
 * gizmos and tip-over correction, all built on helpers inherited from GameTest. Each test first
 * sets saved preferences or starts play with Drive or StartLevel. It then passes scripted steps
 * such as clicks, waits and slider moves to Play. Finally it checks objects found by tag or name,
 * the shared Constants flags, Time.timeScale, the audio listener and the text log in Output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the in-game HUD and menus, the map, the enemy, the siren, gizmos and tip-over.
public class HudTests : GameTest
{
    [Fact]
    public void PauseStopsTimeAudioAndHudUntilResumeButNotAfterTheGameIsOver()
    {
        // Pausing must freeze time, pause the audio listener, hide the HUD and log a stop of the
        // engine sound. Resuming must undo each of these, and playing the engine sound must be the
        // last logged entry.
        Drive();
        Play("click PauseButton");
        Assert.NotNull(Tagged("PauseMenu"));
        Assert.True(Constants.isGamePause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Null(Tagged("HudMenu"));
        Assert.Contains("Stop TrainEngine", Output);

        Play("click ResumeButton");
        Assert.Null(Tagged("PauseMenu"));
        Assert.False(Constants.isGamePause);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.NotNull(Tagged("HudMenu"));
        Assert.EndsWith("Play TrainEngine", Output.TrimEnd());

        // With the sound set off, closing a menu leaves audio paused.
        PlayerPrefs.SetInt("SoundStatus", 1);
        Play("click PauseButton", "click ResumeButton");
        Assert.True(AudioListener.pause);

        // With the game-over flag set, the pause button no longer opens the pause menu, so no
        // PauseMenu object is expected.
        Constants.isGameOver = true;
        Play("click PauseButton");
        Assert.Null(Tagged("PauseMenu"));
    }

    [Fact]
    public void RestartReplaysTheLevelAndMenuReturnsToSceneZero()
    {
        Drive();
        // The two-second wait moves the engine away from the start. Finding its z back at 0 to
        // three decimals shows that Restart reloaded level 1 and did more than unpause.
        Play("wait 2", "click PauseButton", "click RestartButton", "wait 0.5");
        Assert.Equal(0f, Engine.position.z, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, Time.timeScale);

        // MenuButton returns to scene zero, which is recognised by the MainMenu tag and the
        // StartGame object.
        Play("click PauseButton", "click MenuButton", "wait 0.5");
        Assert.NotNull(Tagged("MainMenu"));
        Assert.NotNull(Find("StartGame"));
    }

    [Fact]
    public void NextAfterTheLastLevelWrapsToTheFirst()
    {
        // A saved steering type keeps the in-game settings prompt from opening. Sending
        // MissionComplete straight to the player and waiting past 2 seconds brings up the Next
        // button, which must wrap both CurrentLevel and scenetoload back to 1.
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        PlayerPrefs.SetInt("SteeringType", 1);
        StartLevel(3);
        Tagged("Player").SendMessage("MissionComplete");
        Play("wait 2.1", "click NextButton", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, Constants.scenetoload);
        Assert.NotNull(Tagged("GameManager"));
    }

    [Fact]
    public void HornBellAndSirenButtonsPlayTheirSounds()
    {
        Drive();
        Play("click HornButton", "click BellButton", "click SirenButton");
        Assert.Contains("Play HornSound", Output);
        Assert.Contains("Play BellSound", Output);
        Assert.Contains("Play SirenSound", Output);
        // The siren state is read from two components: the child UISprite name after switching on,
        // and the UIImageButton normal sprite after switching off.
        Assert.Equal("sirenon", Find("SirenButton").GetComponentInChildren<UISprite>().spriteName);

        Play("click SirenButton");
        Assert.Contains("Stop SirenSound", Output);
        Assert.Equal("sirenoff", Find("SirenButton").GetComponent<UIImageButton>().normalSprite);
    }

    [Fact]
    public void TheRateUsPromptOpensOnEvenLevelsUntilAnswered()
    {
        // Level 1 opens no rate prompt and level 2 does. After Like, the prompt stays closed on a
        // later start of level 2.
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        PlayerPrefs.SetInt("SteeringType", 1);
        StartLevel(1);
        Assert.Null(Tagged("RateUsMenu"));

        StartLevel(2);
        Assert.NotNull(Tagged("RateUsMenu"));
        // The prompt leaves timeScale at 1, so play is not paused behind it.
        Assert.Equal(1, Time.timeScale);
        Play("click LikeButton");
        Assert.Contains("OpenURL market://details?id=com.example.game", Output);
        Assert.Null(Tagged("RateUsMenu"));
        StartLevel(2);
        Assert.Null(Tagged("RateUsMenu"));

        // Resetting RateUsStatus to 0 makes the prompt return, and answering with a dislike stores
        // 10 in that key.
        PlayerPrefs.SetInt("RateUsStatus", 0);
        StartLevel(2);
        Play("click DisLikeButton");
        Assert.Null(Tagged("RateUsMenu"));
        Assert.Equal(10, PlayerPrefs.GetInt("RateUsStatus"));
    }

    [Fact]
    public void WithNoSteeringTypeTheInGameSettingsPauseUntilOneIsChosen()
    {
        // No SteeringType is saved here, so the settings menu opens with time frozen. Choosing
        // UseSteering stores 2, restores timeScale to 1 and closes the menu.
        StartLevel(1);
        Assert.NotNull(Tagged("SettingMenuGamePlay"));
        Assert.Equal(0, Time.timeScale);

        Play("click UseSteering");
        Assert.Equal(2, PlayerPrefs.GetInt("SteeringType"));
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Tagged("SettingMenuGamePlay"));
    }

    [Fact]
    public void TheMapPointersFollowTheTrainAndTheTarget()
    {
        Drive();
        Play("wait 3");
        var pointer = Find("Pointer").transform.localPosition;
        // The pointer is the engine position divided by 2.62 and then shifted: x gains 7, and z
        // becomes y after subtracting 321.5, so an engine at z 0 maps to y -321.5. The thief
        // pointer is expected at the y for world z 330, which is 125.95 - 321.5 = -195.55.
        Assert.Equal(7 + Engine.position.x / 2.62f, pointer.x, 3);
        Assert.Equal(Engine.position.z / 2.62f - 321.5f, pointer.y, 3);
        Assert.NotNull(Find("Thief 0"));
        Assert.Equal(330 / 2.62f - 321.5f, Find("PointerThief(Clone)").transform.localPosition.y, 3);
    }

    [Fact]
    public void RammingTheEnemyBreaksItUpAndCompletesTheLevel()
    {
        Drive();
        // Stopping at the station ends in the train ramming the thief. Its health slider drops to
        // 0, its AI is disabled, Wheels is left with no children, a hit sound plays and its map
        // pointer is removed.
        StopAtStation();
        WaitUntil(() => Constants.isMissionComplete);
        var thief = Find("Thief 0");
        Assert.Equal(0, thief.GetComponentInChildren<Slider>().value);
        Assert.False(thief.GetComponent<AIScript>().enabled);
        Assert.Equal(0, thief.transform.FindChild("Wheels").childCount);
        Assert.Contains("Play HitSound", Output);
        Assert.Null(Find("PointerThief(Clone)"));

        // After level 1 is finished, Next raises UnlockedLevels to 1 and moves to level 2, and the
        // Timer label is expected to start with 01:14: at that point.
        Play("wait 2.1", "click NextButton", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(2, Constants.scenetoload);
        Assert.StartsWith("01:14:", Find("Timer").GetComponent<UILabel>().text);
    }

    [Fact]
    public void RammedWhileSlowerTheEnemyTakesNoDamage()
    {
        Drive();
        // An accelerator at 0.04 keeps the train slow. The thief is placed 20 units ahead and
        // moves back at 3 units per second, so it is the faster one when they meet; its health
        // stays at 1 and the mission stays incomplete.
        Play("slide AccelSlider 0.04");
        var thief = Find("Thief 0");
        thief.transform.position = new Vector3(0, 0, 20);
        thief.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -3);
        WaitUntil(() => thief.transform.position.z < Engine.position.z);
        Assert.Equal(1, thief.GetComponentInChildren<Slider>().value);
        Assert.False(Constants.isMissionComplete);
    }

    [Fact]
    public void TheSirenLightsAlternate()
    {
        Drive();
        var siren = Find("Siren").GetComponent<Siren>();
        var red = siren.redLights[0];
        var blue = siren.blueLights[0];
        // Red and blue start in opposite states, and after 0.25 seconds both have flipped while
        // staying opposite.
        bool wasRed = red.activeSelf;
        Assert.NotEqual(wasRed, blue.activeSelf);
        Play("wait 0.25");
        Assert.NotEqual(wasRed, red.activeSelf);
        Assert.NotEqual(red.activeSelf, blue.activeSelf);
    }

    [Fact]
    public void GizmosDrawEachShownWaypointsLineAndPassShowAndColourOn()
    {
        Drive();
        // The gizmos step logs each drawn line. The first waypoint's green line runs from the
        // origin to z 10, and the next waypoint is left shown with a green material.
        Play("gizmos");
        Assert.Contains("line (0.00, 0.00, 0.00) -> (0.00, 0.00, 10.00) RGBA(0.000, 1.000, 0.000, 1.000)", Output);
        var next = Find("Waypoint_1");
        Assert.True(next.GetComponent<DrawLineToNext>().show);
        Assert.Equal(new Color(0, 1, 0).ToString(), next.GetComponent<Renderer>().sharedMaterial.color.ToString());
    }

    [Fact]
    public void ATrainRolledPastSeventyDegreesIsSetUpright()
    {
        Drive();
        var train = Tagged("Player").transform;
        // A roll of 30 degrees is left alone, while a roll of 80 degrees is reset to 0 within 0.1
        // seconds, which brackets the 70 degree limit.
        train.eulerAngles = new Vector3(0, 0, 30);
        Play("wait 0.1");
        Assert.Equal(30f, train.eulerAngles.z, 2);
        train.eulerAngles = new Vector3(0, 0, 80);
        Play("wait 0.1");
        Assert.Equal(0f, train.eulerAngles.z, 2);
    }
}
