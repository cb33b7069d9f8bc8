/*
 * Checks what launching sets up: first-run defaults, the shipped board and title screen, the
 * popup, bad click commands, the prize drop on an empty board, and coins earned while away on a
 * later launch on two platforms.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchWritesTheDefaultsSpawnsTheShippedBoardAndShowsThePopup()
    {
        using var play = new Play();
        // Five seconds in, the defaults are saved and the board holds five coins and one prize. By
        // 6.5 seconds the popup has opened with no offline line.
        play.Do("wait 5");
        Assert.Equal(30, play.Coins);
        Assert.Equal(10, play.Gems);
        Assert.Equal("1", play.Host.scene.Level.text);
        Assert.Equal(30, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        Assert.Equal(8, PlayerPrefs.GetInt("currentPrizeSpawnNo"));
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("1").Length);
        Assert.Single(GameObject.FindGameObjectsWithTag("Prize"));
        Assert.True(play.Host.scene.Screens.Find(s => s.name == "TitleScreen").activeSelf);

        play.Do("wait 1.5");
        Assert.Contains("[open] FirstTimePopup | 60 SECONDS | 30 SECONDS | 60 COINS", play.Log.ToString());
        Assert.DoesNotContain("OFFLINE", play.Log.ToString());
    }

    [Fact]
    public void TheHUDShowsTheLaunchValuesBeforeAnyCommand()
    {
        using var play = new Play();
        Assert.Equal(30, play.Coins);
        Assert.Equal(10, play.Gems);
        Assert.Equal("1", play.Host.scene.Level.text);
    }

    [Fact]
    public void AClickWithTheWrongNumberOfArgumentsPrintsTheCommandListAndPlayGoesOn()
    {
        using var play = new Play();
        // Both malformed clicks print the command list, once each, and play reaches the popup.
        play.Do("click UiController.FbMenu 3", "click PrizeUICharacterAnimManager.PlayRandomAnim", "wait 6.5");
        Assert.Equal(2, play.Count(Host.Commands));
        Assert.True(play.Screen("FirstTimePopup").activeSelf);
    }

    [Fact]
    public void APrizeIsDroppedAfterTwoSecondsOnlyWhenNoneIsOnTheBoard()
    {
        // An empty board gets prize 9 between 1.9 and 2.1 seconds.
        using var play = new Play("{\"GameState\":{\"1\":[],\"2\":[]}}");
        play.Do("wait 1.9");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Prize"));
        play.Do("wait 0.2");
        Assert.Equal("9", GameObject.FindGameObjectWithTag("Prize").transform.parent.tag);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxEditor)]
    [InlineData(RuntimePlatform.LinuxPlayer)]
    public void ALaterLaunchRestoresProgressAndTheBoardAndAddsTheCoinsEarnedAway(RuntimePlatform platform)
    {
        using var play = new Play(platform: platform);
        play.StartPlaying();
        // Two throws and one collection leave 29 coins, saved by the back key. Moving the save
        // time 600 seconds back then earns 10, giving 39, and the board keeps 5 + 2 − 1 = 6 tag-1
        // coins.
        play.Do("tap 540 900", "wait 0.5", "tap 540 900", "front 1", "wait 1", "key Escape");
        Assert.Equal(29, PlayerPrefs.GetInt("coins"));
        PlayerPrefs.SetString("DateTimeNow", DateTime.Now.AddSeconds(-600).ToBinary().ToString());

        play.Launch();
        play.Do("wait 6.5");
        Assert.Equal(39, play.Coins);
        Assert.Equal(1, int.Parse(play.Host.scene.LevelBar.text.Split('/')[0]));
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("1").Length);
        Assert.Contains("YOU GAINED 10 COINS", play.Log.ToString());
    }
}
