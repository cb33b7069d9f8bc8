/*
 * Plays the board through Play sessions: throwing coins by taps, collecting with front and side
 * commands, combos with their giant and special coins, prizes, levels, the storage limit, offline
 * earnings and what the back key saves. Commands run in order and waits advance time, so each
 * assertion checks state at one point of that timeline. Some tests set up a case directly through
 * Play.Find, GameManager.Instance or Engine.Send, then let time run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void StartingPlayClosesThePopupShowsTheHudAndBannerAndStartsTheTimers()
    {
        using var play = new Play();
        // The launch tests see the first-time popup open between 5 and 6.5 seconds, so it is open
        // by now.
        play.Do("wait 6.5");
        int before = play.Log.ToString().Length;
        play.Do("click UiController.FirstTimePopupPlayGame");
        var log = play.Log.ToString().Substring(before);
        Assert.False(play.Screen("FirstTimePopup").activeSelf);
        Assert.Equal("Activate", play.Triggers("HUD").Last());
        Assert.Contains("[admob] banner shown", log);
        Assert.Contains("[analytics] screen PopupPlayBtn", log);
        Assert.True(Constants._enableInactivity);
        Assert.False(Constants._isUiActivate);
    }

    [Fact]
    public void ATapThrowsACoinWhereItPointsAndTheRowRefillsOneASecond()
    {
        using var play = new Play();
        play.StartPlaying();
        // Each tap costs a coin, 30 to 28, and the coin lands toward the tapped side.
        play.Do("tap 200 900", "wait 0.2", "tap 900 900");
        // The first five tag-1 coins are the shipped board; the rest are the two thrown.
        var thrown = GameObject.FindGameObjectsWithTag("1").Skip(5).Select(c => c.transform.position.x).ToArray();
        Assert.Equal(2, thrown.Length);
        Assert.True(thrown[0] < thrown[1]);
        Assert.Equal(28, play.Coins);
        var row = Play.Find<LevelUpManager>().Coins;
        Assert.Equal(4, row.Count(c => c.activeSelf));
        play.Do("wait 1");
        Assert.Equal(5, row.Count(c => c.activeSelf));
    }

    [Fact]
    public void NoThrowWhileAScreenIsOpenWithNoThrowsLeftOrWithNoCoins()
    {
        using var play = new Play();
        // The popup is still open, so this tap throws nothing.
        play.Do("wait 7", "tap 540 900");
        Assert.Equal(30, play.Coins);

        play.Do("click UiController.FirstTimePopupPlayGame");
        // Seven taps spend only six coins, 30 to 24; one finds no throw left.
        for (int i = 0; i < 7; i++)
        {
            play.Do("tap 540 900", "wait 0.11");
        }
        Assert.Equal(24, play.Coins);

        // Spending the last 24 leaves zero, so this tap throws nothing: 5 shipped plus 6 thrown is
        // 11 tag-1 coins.
        play.Do("wait 1");
        Play.Find<CoinManager>().DecCoin(24);
        play.Do("tap 540 900");
        Assert.Equal(0, play.Coins);
        Assert.Equal(11, GameObject.FindGameObjectsWithTag("1").Length);
    }

    [Fact]
    public void ACoinRegeneratesEachOnlineRegenPeriodWithACountdown()
    {
        using var play = new Play();
        // The countdown reads 10 after 20 seconds, so the period is 30. At 30.1 seconds the
        // balance is 31 and the countdown restarts at 30.
        play.Do("wait 20");
        Assert.Equal("Next: 10", play.Host.scene.NextCoin.text);
        play.Do("wait 10.1");
        Assert.Equal(31, play.Coins);
        Assert.Equal("Next: 30", play.Host.scene.NextCoin.text);
    }

    [Fact]
    public void TheStorageLimitStopsGainsAndFollowsTheLevel()
    {
        using var play = new Play();
        play.StartPlaying();
        // 30 plus 29 is 59. Two collections would make 61, but coins stop at the level-1 limit of
        // 60, while the collected count still rises by 2.
        Play.Find<CoinManager>().giveBonusCoins(29);
        play.Do("front 1", "front 1", "wait 1");
        Assert.Equal(60, play.Coins);
        Assert.Equal(2, Constants._totalCoinCollectedTillNow);

        // Reaching level 2 raises the limit to 80, so the balance can pass 60.
        Play.Find<LevelUpManager>().levelValue(18);
        play.Do("wait 1.5", "front 1");
        Assert.Equal(2, Constants._levelNo);
        Assert.Equal(80, Constants._storageCriteria);
        Assert.Equal(66, play.Coins);
    }

    [Fact]
    public void CollectingCoinsAddsTheirValueCountsTheBarAndRemovesThem()
    {
        using var play = new Play();
        play.StartPlaying();
        // One value-1 coin adds 1, counts 1 of 20 on the bar and unlocks the first-coin
        // achievement.
        play.Do("front 1");
        Assert.Equal(31, play.Coins);
        Assert.Equal(1, Constants._totalCoinCollectedTillNow);
        Assert.Equal("1/20", play.Host.scene.LevelBar.text);
        Assert.Equal(100.0, Social.achievements["achievement_FirstCoinCollect"]);

        GameManager.Instance.BigCoinSpawner();
        // Collecting the giant coin takes coins from 31 to 36 and shows its popup once.
        play.Do("wait 4", "front 2", "wait 4");
        Assert.Equal(36, play.Coins);
        Assert.Equal("Show", play.Triggers("GiantCoin").Single());

        // The giant coin's five units made a combo, which dropped a special coin.
        var special = Enumerable.Range(3, 6).SelectMany(id => GameObject.FindGameObjectsWithTag(id.ToString())).Single(c => c.transform.parent == null);
        int tag = int.Parse(special.tag);
        play.Do("front " + tag, "wait 1");
        // Tags 3 to 8 pay 1, 2, 4, 6, 8 and 10; a tag-5 coin, for example, gives 36 + 4 = 40.
        Assert.Equal(36 + new[] { 1, 2, 4, 6, 8, 10 }[tag - 3], play.Coins);
        Assert.Equal("Show", play.Triggers("SpecialCoin").Single());
        // Five shipped coins less the one collected leaves four.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("1").Length);
        Assert.True(special == null);
    }

    [Fact]
    public void CombosWithinThreeSecondsShowThePopupsAndSpawnGiantAndSpecialCoins()
    {
        using var play = new Play();
        play.StartPlaying();
        // Two coins inside the window show the double popup, but no giant coin appears.
        play.Do("front 1", "front 1", "wait 3.1");
        Assert.Equal("Show", play.Triggers("DoubleCoin").Single());
        Assert.Empty(GameObject.FindGameObjectsWithTag("2"));

        // Three coins show the triple popup and spawn two tag-2 objects.
        play.Do("front 1", "front 1", "front 1", "wait 0.1");
        Assert.Equal("Show", play.Triggers("TrippleCoin").Single());
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("2").Length);

        play.Do("front 2", "wait 0.1");
        Assert.Single(Enumerable.Range(3, 6).SelectMany(id => GameObject.FindGameObjectsWithTag(id.ToString())).Where(c => c.transform.parent == null));
    }

    [Fact]
    public void TheComboWindowClosesAfterThreeSecondsAndTheGiantCoinWaitsFifteenSecondsAfterTheLastLeft()
    {
        using var play = new Play();
        play.StartPlaying();
        for (int i = 0; i < 7; i++)
        {
            // Five shipped plus these seven give the twelve tag-1 coins that the front commands
            // below collect.
            GameManager.Instance.CoinSpawner(new Vector3(0, 7.6f, -6));
        }
        // The third coin arrives 3.1 seconds after the first two, when the window has closed, so
        // no triple is made.
        play.Do("front 1", "front 1", "wait 3.1", "front 1", "wait 0.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("2"));

        // This triple spawns a giant coin. It leaves by the side and is gone 4 seconds later.
        play.Do("wait 3", "front 1", "front 1", "front 1", "wait 0.1", "side 2", "wait 4");
        Assert.Empty(GameObject.FindGameObjectsWithTag("2"));
        // A triple only 4 seconds after the giant left spawns nothing.
        play.Do("front 1", "front 1", "front 1", "wait 0.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("2"));
        // Fifteen seconds after it left, a triple spawns one again.
        play.Do("wait 11", "front 1", "front 1", "front 1", "wait 0.1");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("2"));
    }

    [Fact]
    public void ACollectedPrizeIsCountedParkedRisesAwayAndTheNextOneDrops()
    {
        using var play = new Play();
        play.StartPlaying();
        // The collected prize is saved, unlocks its achievement and is made kinematic, parked near
        // y -5.37 (checked to 2 decimals).
        play.Do("front 9");
        var prize = GameObject.FindGameObjectWithTag("Prize").transform.parent;
        Assert.Equal(1, PlayerPrefs.GetInt("Prize9"));
        Assert.Equal(100.0, Social.achievements["achievement_heroesId"]);
        Assert.Equal("Show", play.Triggers("PrizeCollected").Single());
        Assert.True(prize.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(-5.37f, prize.position.y, 2);

        // Six seconds later it is gone. Twenty-four more seconds bring prize 10, and the saved
        // spawn number reads 9.
        play.Do("wait 6");
        Assert.True(prize == null);
        play.Do("wait 24");
        Assert.Equal("10", GameObject.FindGameObjectWithTag("Prize").transform.parent.tag);
        Assert.Equal(9, PlayerPrefs.GetInt("currentPrizeSpawnNo"));
    }

    [Fact]
    public void ThePrizeRotationWrapsFromTheLastPrizeBackToTheFirst()
    {
        using var play = new Play();
        play.Do("wait 3");
        var gameManager = Play.Find<GameManager>();
        // From 25 the spawner drops prize 26, then wraps the counter to 8, the value a first
        // launch saves.
        gameManager.tempCount = 25;
        gameManager.RandomSpecialItemSpawner();
        Assert.Equal("26", GameObject.FindGameObjectsWithTag("Prize").Last().transform.parent.tag);
        Assert.Equal(8, gameManager.tempCount);
        Assert.Equal(8, PlayerPrefs.GetInt("currentPrizeSpawnNo"));
    }

    [Fact]
    public void AFullBarLevelsUpAndOpensThePanelWithTheBonusASecondLater()
    {
        using var play = new Play();
        play.StartPlaying();
        // At 19 of 20, one coin fills the bar: level 2, a bar of 0 of 40, an online limit of 32
        // and a saved level. The panel stays closed for now.
        Play.Find<LevelUpManager>().levelValue(19);
        play.Do("front 1");
        Assert.Equal("2", play.Host.scene.Level.text);
        Assert.Equal("0/40", play.Host.scene.LevelBar.text);
        Assert.Equal(32f, Constants._coinRegenLimitOnline);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.False(play.Screen("LevelUp").activeSelf);

        // A second later the panel opens and pays the bonus: 31 + 5 = 36 coins and 10 + 2 = 12
        // gems.
        play.Do("wait 1.1");
        Assert.Contains("[open] LevelUp | 65 SECONDS | 32 SECONDS | 80 COINS | 5 Coins & 2 Gems", play.Log.ToString());
        Assert.Equal(36, play.Coins);
        Assert.Equal(12, play.Gems);
        Assert.Equal(100.0, Social.achievements["achievement_Level2Id"]);
    }

    [Fact]
    public void AFullBarAtTheTablesLastLevelLevelsUpNoFurther()
    {
        using var play = new Play();
        play.StartPlaying();
        // Saved progression 15 is read by the fresh launch.
        Play.Find<LevelManager>().setGameProgressionValue(15);
        play.Launch();
        play.StartPlaying();
        // 400 overfills the bar, but 15 is the table's last level, so the bar stops full at 300 of
        // 300.
        Play.Find<LevelUpManager>().levelValue(400);
        Assert.Equal("15", play.Host.scene.Level.text);
        Assert.Equal("300/300", play.Host.scene.LevelBar.text);
        Assert.Equal(15, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void WhatLeavesASideIsRemovedAndEveryFifthCollisionSounds()
    {
        using var play = new Play();
        play.StartPlaying();
        // A coin and a prize leave by the sides. Both are removed, leaving four tag-1 coins, and
        // the prize flag is set.
        play.Do("side 1", "side 9", "wait 0.1");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("1").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Prize"));
        Assert.True(PriceSpawner.InstantiatePize);

        GameManager.Instance.BigCoinSpawner();
        // Cleared so only the giant coin's removal sets it. It is removed between 14.9 and 15.1
        // seconds after leaving the side.
        Constants._isGiantCoinDestroyed = false;
        play.Do("wait 0.1", "side 2", "wait 14.9");
        Assert.False(Constants._isGiantCoinDestroyed);
        play.Do("wait 0.2");
        Assert.True(Constants._isGiantCoinDestroyed);

        // Four hits are silent; the fifth plays the coin-fall sound.
        play.Do("hit 1", "hit 1", "hit 1", "hit 1");
        Assert.DoesNotContain("[sound] CoinFall", play.Log.ToString());
        play.Do("hit 1");
        Assert.Contains("[sound] CoinFall", play.Log.ToString());
    }

    [Fact]
    public void WaterSurfacesPushWhatRestsOnThemSideways()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        var sides = play.Host.scene.Sides;
        var coin = GameObject.FindGameObjectsWithTag("1")[0];
        float x = coin.transform.position.x;
        // The tag sets the direction: each contact moves the coin one deltaTime along +x on the
        // right water and along -x on the left. One right and two left leave it one deltaTime to
        // the left.
        sides.tag = "RightSideWater";
        Engine.Send(sides, "OnCollisionStay", new Collision(coin.GetComponent<Collider>()));
        Assert.Equal(x + Time.deltaTime, coin.transform.position.x, 4);
        sides.tag = "LeftSideWater";
        Engine.Send(sides, "OnCollisionStay", new Collision(coin.GetComponent<Collider>()));
        Engine.Send(sides, "OnCollisionStay", new Collision(coin.GetComponent<Collider>()));
        Assert.Equal(x - Time.deltaTime, coin.transform.position.x, 4);
    }

    [Fact]
    public void TheOutOfCoinsWindowOpensOncePerDropToZeroAndLeadsToTheBoostShop()
    {
        using var play = new Play();
        play.StartPlaying();
        // Spending 29 leaves 1, and throwing it reaches zero, which opens the window and sets the
        // free-coin flag.
        Play.Find<CoinManager>().DecCoin(29);
        play.Do("tap 540 900", "wait 0.1");
        Assert.True(play.Screen("OutOfCoins").activeSelf);
        Assert.True(Constants._isFreeCoinPressed);

        // Once closed, the window does not reopen a second later. After 30 seconds a coin has
        // regenerated, and throwing it reaches zero again, which reopens the window.
        play.Do("click UiController.ActivateHUD", "wait 1");
        Assert.False(play.Screen("OutOfCoins").activeSelf);
        play.Do("wait 29", "click UiController.ActivateHUD", "tap 540 900", "wait 0.1");
        Assert.True(play.Screen("OutOfCoins").activeSelf);
        // This tap is made with the window open, so the regenerated coin stays.
        play.Do("wait 30", "tap 540 900");
        Assert.Equal(1, play.Coins);

        play.Do("click UiController.ActivateBoost_CoinsFinishedWindow");
        Assert.False(play.Screen("OutOfCoins").activeSelf);
        Assert.True(play.Screen("Boost").activeSelf);
    }

    [Fact]
    public void ThePrizeDialogOpensTenSecondsIntoPlayOnceEver()
    {
        using var play = new Play();
        play.StartPlaying();
        // The dialog opens between 9.9 and 10.1 seconds, and a tap while it is open throws
        // nothing.
        play.Do("wait 9.9");
        Assert.False(play.Screen("NextPrize").activeSelf);
        play.Do("wait 0.2");
        Assert.True(play.Screen("NextPrize").activeSelf);
        Assert.NotNull(Play.Find<PrizeUICharacterAnimManager>());
        play.Do("tap 540 900");
        Assert.Equal(30, play.Coins);

        // A relaunch with the same prefs does not open it again.
        play.Launch();
        play.StartPlaying();
        play.Do("wait 11");
        Assert.False(play.Screen("NextPrize").activeSelf);
    }

    [Fact]
    public void TheBackKeySavesProgressTheBoardAndTheNotificationThenQuitsOnYes()
    {
        using var play = new Play();
        play.StartPlaying();
        // One throw leaves 29 coins, then prize 9 is collected. The Escape presses save coins, the
        // prize flag and the current time as a binary DateTime string, then open the quit screen.
        play.Do("tap 540 900", "wait 0.5", "front 9", "key Escape", "key Escape", "key Escape");
        Assert.Equal(29, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Prize9"));
        Assert.True((DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("DateTimeNow")))).TotalSeconds < 5);
        // Exactly one notification is sent, carrying the pot-full message and 1860 as its last
        // argument.
        Assert.Matches(@"\.sendNotification\(.*Your Coin Pot is full, Play now!, 1860\)", play.Log.ToString());
        Assert.Equal(1, play.Count(".sendNotification("));
        // GameState maps a coin tag to its list of saved coins: six tag-1, five shipped plus the
        // thrown one, and one tag-2.
        var board = (System.Collections.IDictionary)((System.Collections.IDictionary)MiniJSON.Json.Deserialize(play.Saved("CoinPositions.txt")))["GameState"];
        Assert.Equal(6, ((System.Collections.IList)board["1"]).Count);
        Assert.Single((System.Collections.IList)board["2"]);
        Assert.True(play.Screen("QuitScreen").activeSelf);

        play.Do("click UiController.ActivateExitDialogue_Yes");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void OfflineCoinsFillUpToTheStorageLimitAndLeaveABalanceAboveIt()
    {
        using var play = new Play();
        // Four hundred days away earn more than fits, so 30 coins fill the balance to the 60
        // limit.
        PlayerPrefs.SetString("DateTimeNow", DateTime.Now.AddDays(-400).ToBinary().ToString());
        play.Launch();
        play.Do("wait 6.5");
        Assert.Equal(60, play.Coins);
        Assert.Contains("YOU GAINED 30 COINS", play.Log.ToString());

        // A balance of 64, already over 60, gets 0 added and is kept, not cut down.
        PlayerPrefs.SetInt("coins", 64);
        play.Launch();
        play.Do("wait 6.5");
        Assert.Equal(64, play.Coins);
        Assert.Contains("YOU GAINED 0 COINS", play.Log.ToString());
    }

    [Fact]
    public void TheCollectorCountsCoinsAndPrizesAndRemovesThem()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        // A Collector built by hand with its managers wired in. A coin and a prize entering its
        // trigger add 1 coin and 1 price and set the prize flag, and both objects are gone a
        // moment later.
        var collector = new GameObject("Collector").AddComponent<Collector>();
        collector.CoinManager = Play.Find<CoinManager>();
        collector.PriceManager = collector.gameObject.AddComponent<PriceManager>();
        var coin = GameObject.FindGameObjectsWithTag("1")[0];
        var prize = GameObject.FindGameObjectWithTag("Prize").transform.parent;
        Engine.Send(collector.gameObject, "OnTriggerEnter", coin.GetComponent<Collider>());
        Engine.Send(collector.gameObject, "OnTriggerEnter", prize.GetComponent<Collider>());
        play.Do("wait 0.1");
        Assert.Equal(31, collector.CoinManager.coins);
        Assert.Equal(1, collector.PriceManager.price);
        Assert.True(PriceSpawner.InstantiatePize);
        Assert.True(coin == null && prize == null);
    }
}
