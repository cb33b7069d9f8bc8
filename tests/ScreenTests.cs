/*
 * Each test builds a fresh Play, which resets the game's statics, points its data paths at a new
 * temporary folder and captures console output, then drives the game with text commands such as
 * click, wait and hit. Assertions read back screen visibility, animator triggers and bools,
 * Constants flags, PlayerPrefs and counts of logged lines such as "[device] vibrate" and "[sound]
 * …". Tests share statics and Console.Out, so they depend on running one at a time, and the using
 * declaration restores the console and deletes the folder when each test ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void TheBoostShopSellsEachPowerUpForThreeGemsAndSaysWhenGemsAreShort()
    {
        using var play = new Play();
        play.StartPlaying();
        // Twenty gems cover six boosts at three gems each: 20 − 6 × 3 = 2, the balance checked
        // after the loop.
        Constants._gems = 20;
        string[] boosts = { "BallBoost", "Shake", "Viberation", "GiantDozer", "FireBall", "StoneWall" };
        string[] icons = { "PowerUpBall", "PowerUpShake", "PowerUpVibration", "PowerUpGiantDozer", "PowerUpFireBall", "PowerUpStoneWall" };
        for (int i = 0; i < boosts.Length; i++)
        {
            play.Do("click UiController.ActivateBoost", "click UiController.Boost" + boosts[i]);
            Assert.True(play.Screen(icons[i]).activeSelf);
            Assert.False(play.Screen("Boost").activeSelf);
            Assert.Equal("Activate", play.Triggers("HUDPowerUp").Last());
        }
        // Both the HUD text and the saved "gems" preference must show the deduction.
        Assert.Equal(2, play.Gems);
        Assert.Equal(2, PlayerPrefs.GetInt("gems"));

        // With 2 gems left, which is below the three-gem price, buying Shake must fail.
        play.Do("click UiController.HUDPowerUpBall", "click UiController.ActivateBoost", "wait 2.1", "click UiController.BoostShake");
        // A refused purchase leaves the balance untouched and shows NotEnoughGems instead of the
        // power-up icon.
        Assert.Equal(2, Constants._gems);
        Assert.True(play.Screen("NotEnoughGems").activeSelf);
        Assert.False(play.Screen("PowerUpShake").activeSelf);
    }

    [Fact]
    public void TheDozerPlaysItsGiantPushOnceThenGoesBackToItsLoopAndTheWallRises()
    {
        using var play = new Play();
        play.StartPlaying();
        // Five seconds lets the giant push finish, so the dozer should have fallen back to its
        // "blok" clip.
        play.Do("click PowerUps.GiantDozer", "wait 5");
        var dozer = Play.Find<PowerUps>().Dozer.GetComponent<Animation>();
        Assert.Equal(1, dozer.played.Count(c => c == "GiantDozer"));
        Assert.Equal("blok", dozer.played.Last());
        Assert.True(dozer.IsPlaying("blok"));

        play.Do("click PowerUps.WallPwrUP");
        // Single also fails if the wall's animator received any other trigger.
        Assert.Equal("Active", Play.Find<PowerUps>().Wall.GetComponent<Animator>().triggers.Single());
    }

    [Fact]
    public void AShakePushesTheBodiesInItsRadiusAndVibratesOnlyWhenVibrationIsOn()
    {
        using var play = new Play();
        play.StartPlaying();
        GameManager.Instance.CoinSpawner(new Vector3(8, 7.6f, -7));
        play.Do("wait 0.1", "click PowerUps.Shake");
        // Bodies are taken in the order FindGameObjectsWithTag returns them; the first five must
        // lie inside the shake radius and the sixth outside it.
        var coins = GameObject.FindGameObjectsWithTag("1").Select(c => c.transform.parent.GetComponent<Rigidbody>()).ToArray();
        Assert.All(coins.Take(5), body => Assert.True(body.velocity.magnitude > 0));
        Assert.Equal(0, coins[5].velocity.magnitude);
        // One shake with vibration on logs exactly one pulse.
        Assert.Equal(1, play.Count("[device] vibrate"));

        // Turning vibration off first means this second shake must not raise the count above one.
        play.Do("click UiController.viberationMenu", "click PowerUps.Shake");
        Assert.Equal(1, play.Count("[device] vibrate"));
    }

    [Fact]
    public void VibrationPulsesThreeTimesHalfASecondApart()
    {
        using var play = new Play();
        play.StartPlaying();
        // Pulses are expected at 0, 0.5 and 1.0 seconds: one at 0.45 s, two at 0.55 s, three at
        // 1.05 s and still three at 3.05 s.
        play.Do("click PowerUps.Viberation");
        Assert.Equal(1, play.Count("[device] vibrate"));
        play.Do("wait 0.45");
        Assert.Equal(1, play.Count("[device] vibrate"));
        play.Do("wait 0.1");
        Assert.Equal(2, play.Count("[device] vibrate"));
        play.Do("wait 0.5");
        Assert.Equal(3, play.Count("[device] vibrate"));
        play.Do("wait 2");
        Assert.Equal(3, play.Count("[device] vibrate"));
    }

    [Fact]
    public void TheBallsDropBurstOnImpactAndAreRemovedOffTheBoard()
    {
        using var play = new Play();
        play.StartPlaying();
        // A single ball impact gives one pulse and sets every coin tagged "1" moving.
        play.Do("click PowerUps.Ball", "wait 0.1", "hit Ball", "wait 0.1");
        Assert.Equal(1, play.Count("[device] vibrate"));
        Assert.All(GameObject.FindGameObjectsWithTag("1"), c => Assert.True(c.transform.parent.GetComponent<Rigidbody>().velocity.magnitude > 0));
        // BallFire drops two balls, so two objects tagged "Ball" exist a tenth of a second later.
        play.Do("wait 3", "click PowerUps.BallFire", "wait 0.1");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ball").Length);
        play.Do("hit Ball", "wait 3", "hit Ball", "wait 3");
        // The total reaches five only if the two later hits together add four pulses to the first
        // one.
        Assert.Equal(5, play.Count("[device] vibrate"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
    }

    [Fact]
    public void AGiantCoinSoundsOnEachHitButShakesTheBoardOnlyOnTheFirst()
    {
        using var play = new Play();
        play.StartPlaying();
        GameManager.Instance.BigCoinSpawner();
        // The giant coin is tagged "2"; both hits must sound, but only the first may vibrate.
        play.Do("wait 0.1", "hit 2", "hit 2");
        Assert.Equal(2, play.Count("[sound] GiantCoinHit"));
        Assert.Equal(1, play.Count("[device] vibrate"));
    }

    [Fact]
    public void ThePowerUpHudHidesTwoSecondsAfterUse()
    {
        using var play = new Play();
        play.StartPlaying();
        // At 1.9 seconds the HUD has already been told to deactivate, but the icon must still be
        // visible.
        play.Do("click UiController.BoostShake", "click PowerUps.Shake", "click UiController.HUDPowerUpShake", "wait 1.9");
        Assert.Equal("Deactivate", play.Triggers("HUDPowerUp").Last());
        Assert.True(play.Screen("PowerUpShake").activeSelf);
        // At 2.1 seconds, past the two-second mark, the icon must be hidden.
        play.Do("wait 0.2");
        Assert.False(play.Screen("PowerUpShake").activeSelf);
    }

    [Fact]
    public void TheMenuAndPrizeTabsSwitchTheirPanelsAndSprites()
    {
        using var play = new Play();
        play.StartPlaying();
        var ui = Play.Find<UiController>();
        play.Do("click UiController.ActivateMenuAndPrizes_MenuBtnPress");
        // activeInHierarchy also requires the enclosing MenuAndPrizes screen to be active, not
        // just the panel itself.
        Assert.True(play.Screen("MenuPanel").activeInHierarchy);
        Assert.False(play.Screen("PrizesPanel").activeSelf);
        Assert.Equal(ui.MenuAndPrizes_MenuPressedImg, ui.MenuAndPrizes_Menu.GetComponent<Image>().sprite);
        // The flag stays true while the menu is open and must be cleared again by returning to the
        // HUD.
        Assert.True(Constants._isUiActivate);

        play.Do("click UiController.ActivateMenuAndPrizes_Prizes");
        Assert.False(play.Screen("MenuPanel").activeSelf);
        Assert.True(play.Screen("PrizesPanel").activeInHierarchy);
        Assert.Equal(ui.MenuAndPrizes_PrizesPressedImg, ui.MenuAndPrizes_Prizes.GetComponent<Image>().sprite);

        play.Do("click UiController.ActivateHUD");
        Assert.False(play.Screen("MenuAndPrizes").activeSelf);
        Assert.False(Constants._isUiActivate);
    }

    [Fact]
    public void TheGalleryStepsThroughTheEighteenPrizesWithTheirCountsAndStopsAtBothEnds()
    {
        using var play = new Play();
        play.StartPlaying();
        // Only prizes 10 and 26 get counts; every other prize reads X0.
        PlayerPrefs.SetInt("Prize10", 3);
        PlayerPrefs.SetInt("Prize26", 2);
        var gallery = Play.Find<PrizesList>();
        // The gallery opens on prize 9, so one Next shows prize 10 with its count of 3.
        play.Do("click UiController.ActivateMenuAndPrizes_PrizeBtnPress", "click PrizesList.PrizeListNextBtn");
        Assert.Equal("X3", gallery.PrizeCount.text);
        // From prize 10, sixteen steps reach 26, the last of the eighteen prizes (9 to 26); the
        // seventeenth step checks that Next stops there.
        for (int i = 0; i < 17; i++)
        {
            play.Do("click PrizesList.PrizeListNextBtn");
        }
        Assert.Equal("X2", gallery.PrizeCount.text);
        Assert.Equal(new[] { "26" }, gallery.PrizeList.Where(p => p.activeSelf).Select(p => p.tag));
        // Seventeen steps lead back to prize 9; the eighteenth checks that Previous stops at the
        // first prize.
        for (int i = 0; i < 18; i++)
        {
            play.Do("click PrizesList.PrizeListPreviousBtn");
        }
        Assert.Equal("X0", gallery.PrizeCount.text);
        Assert.Equal(new[] { "9" }, gallery.PrizeList.Where(p => p.activeSelf).Select(p => p.tag));
    }

    [Fact]
    public void TheSoundAndVibrationTogglesSetTheFlagsAndIconsThatTheCollisionsObey()
    {
        using var play = new Play();
        play.StartPlaying();
        var ui = Play.Find<UiController>();
        // One click on each toggle turns sound and vibration off.
        play.Do("click UiController.soundMenu", "click UiController.viberationMenu");
        Assert.True(ui.GetComponent<AudioSource>().mute);
        Assert.False(Constants._isSoundEnabled);
        Assert.False(Constants._isVibEnabled);
        Assert.Equal(ui.SoundMuteImg, ui.Sound.GetComponent<Image>().sprite);
        Assert.Equal(ui.VibMuteImg, ui.Viberation.GetComponent<Image>().sprite);
        // Five coin hits and a shake are events that would otherwise log sounds and a pulse.
        play.Do("hit 1", "hit 1", "hit 1", "hit 1", "hit 1", "click PowerUps.Shake");
        Assert.DoesNotContain("[sound]", play.Log.ToString());
        Assert.DoesNotContain("[device] vibrate", play.Log.ToString());

        // A second click on each toggle restores both flags and the default icons.
        play.Do("click UiController.soundMenu", "click UiController.viberationMenu");
        Assert.False(ui.GetComponent<AudioSource>().mute);
        Assert.True(Constants._isSoundEnabled && Constants._isVibEnabled);
        Assert.Equal(ui.SoundDefaultImg, ui.Sound.GetComponent<Image>().sprite);
        Assert.Equal(ui.VibDefaultImg, ui.Viberation.GetComponent<Image>().sprite);
    }

    [Fact]
    public void TheLinksOpenTheirAddresses()
    {
        using var play = new Play();
        // The link buttons work without starting play, and each of the four logs one URL line.
        play.Do("click UiController.FbMenu", "click UiController.TwitterMenu", "click UiController.MoreGamesMenu", "click UiController.PrivacyPolicyMenu");
        Assert.Equal(4, play.Count("[url] http://"));
        Assert.Contains("[url] http://facebook.com/ExampleGamesPage", play.Log.ToString());
    }

    [Fact]
    public void TheCharactersPlayOneOfTheirNineteenAnimationsAndJumpDownInsideAJumpTrigger()
    {
        using var play = new Play();
        play.Do("wait 0.1");
        var prize = Play.Find<CharacterAnimManager>();
        var animator = prize.GetComponent<Animator>();
        // Fifty draws should cover more than ten of the nineteen triggers Anim0 to Anim18 matched
        // by the pattern.
        for (int i = 0; i < 50; i++)
        {
            prize.PlayRandomAnim();
        }
        Assert.All(animator.triggers, t => Assert.Matches("^Anim([0-9]|1[0-8])$", t));
        Assert.True(animator.triggers.Distinct().Count() > 10);

        var character = new GameObject("Character");
        var uiAnimator = character.AddComponent<Animator>();
        character.AddComponent<PrizeUICharacterAnimManager>().PlayRandomAnim();
        Assert.Matches("^Anim([0-9]|1[0-8])$", uiAnimator.triggers.Single());

        // Only a collider named JumpTrigger sets JumpDown; leaving the Ledge collider must not
        // clear it, but leaving the JumpTrigger does.
        var jump = new GameObject("JumpTrigger").AddComponent<Collider>();
        var ledge = new GameObject("Ledge").AddComponent<Collider>();
        Engine.SendToBody(prize.GetComponent<Collider>(), "OnTriggerEnter", jump);
        Assert.True(animator.bools["JumpDown"]);
        Engine.SendToBody(prize.GetComponent<Collider>(), "OnTriggerExit", ledge);
        Assert.True(animator.bools["JumpDown"]);
        Engine.SendToBody(prize.GetComponent<Collider>(), "OnTriggerExit", jump);
        Assert.False(animator.bools["JumpDown"]);
    }

    [Fact]
    public void ACoinPlaysOneOfItsTwoSoundsOnItsFirstCollisionOnly()
    {
        using var play = new Play();
        // The second hit must stay silent, so the count of CoinHit lines is one.
        play.Do("wait 0.1", "hit 1", "hit 1");
        Assert.Equal(1, play.Count("[sound] CoinHit"));
        // The sound name ends in 1 or 2, followed directly by the line break.
        Assert.Matches(@"\[sound\] CoinHit[12]\n", play.Log.ToString());
    }
}
