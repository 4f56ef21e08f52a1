/*
 * Drives the main menu through Play, which starts a run with its own saved values, feeds it
 * clicks, keys and waits, and reads back what the last frame drew in GUI.drawn, the lines printed
 * to the log, and static fields such as MainMenu.IS_Sound_On. A click that asks for a scene has
 * that scene loaded at the end of its frame, so loadedLevelName already names the new scene when
 * the click's command returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 8: the main menu.</summary>
public class MenuTests
{
    [Fact]
    public void MenuScreenShowsArtFundsButtonsAndSoundToggle()
    {
        // The seeded EarnedMoney of 250 is what the funds label must show as "$250".
        using (new Play("EarnedMoney=250"))
        {
            foreach (string texture in new[] { "bg", "menu_bg", "title", "ambo", "cash", "soundon" })
                Assert.True(Play.Shows(texture), texture);
            Assert.True(Play.ShowsText("$250"));
            // Assert.Equal compares the two sequences in order, so the buttons must be drawn in
            // exactly this order.
            Assert.Equal(new[] { "play", "ambulance", "more", "info", "setting", "high_score" },
                GUI.drawn.Where(d => d.kind == "button").Select(d => d.texture));
            Assert.Single(GUI.drawn, d => d.kind == "toggle");
        }
    }

    [Fact]
    public void SoundToggleTurnsSoundOffAndOnAndClicksPlayOnlyWhileOn()
    {
        using (var play = new Play())
        {
            // Toggle the sound, open help with the info button and close it with escape; with
            // sound off, the info click prints no sound line.
            play.Do("click 70 660", "click 1000 430", "key escape");
            Assert.False(MainMenu.IS_Sound_On);
            Assert.True(Play.Shows("soundoff"));
            Assert.Equal(0, play.Printed("sound menu_click"));
            play.Do("click 70 660", "click 1000 430", "key escape");
            Assert.True(MainMenu.IS_Sound_On);
            Assert.True(Play.Shows("soundon"));
            // The count covers the whole run's log, so only one click of the second round printed
            // the sound line.
            Assert.Equal(1, play.Printed("sound menu_click"));
        }
    }

    [Fact]
    public void PlayAmbulancesAndMoreLoadTheirScenesAndTheStore()
    {
        using (var play = new Play())
        {
            play.Do("click 1000 340");
            Assert.Equal(1, play.Printed("url https://play.google.com/store/search?q=TorbeRex&hl=en"));
            play.Do("click 1000 250");
            Assert.Equal("AmbulanceSelection", Application.loadedLevelName);
            // Escape leaves AmbulanceSelection for the menu, whose play button then loads the
            // driving scene.
            play.Do("key escape", "click 1000 170");
            Assert.Equal("main-sceen", Application.loadedLevelName);
        }
    }

    [Fact]
    public void InfoShowsHelpUntilBackOrEscape()
    {
        using (var play = new Play())
        {
            play.Do("click 1000 430");
            Assert.True(Play.Shows("help"));
            Assert.Contains(GUI.drawn, d => d.text != null && d.text.StartsWith("On play scene"));
            play.Do("click 1020 80");
            Assert.False(Play.Shows("help"));
            // At the loop's 50 frames a second, 0.02 s is one frame; the escape that closes help
            // must not also open the exit dialog.
            play.Do("click 1000 430", "key escape", "wait 0.02");
            Assert.False(Play.Shows("help"));
            Assert.False(Play.Shows("bg_exit"));
        }
    }

    [Fact]
    public void SettingsSetTheRaceModeAndHighlightIt()
    {
        using (var play = new Play())
        {
            play.Do("click 1000 510", "click 780 350");
            Assert.Equal("Tilt", MainMenu.Race_Mode);
            // 640 and 320 are a half and a quarter of the 1280-pixel screen width, so the
            // highlight is drawn at the chosen mode's position.
            Assert.Equal(640, Play.Drawn("tilt_active").rect.x);
            play.Do("click 450 350");
            Assert.Equal("Steering", MainMenu.Race_Mode);
            Assert.Equal(320, Play.Drawn("steering_active").rect.x);
            play.Do("click 1020 80");
            Assert.False(Play.Shows("setting_dialougbox"));
            play.Do("click 1000 510", "key escape", "wait 0.02");
            Assert.False(Play.Shows("setting_dialougbox"));
        }
    }

    [Fact]
    public void HighScoreShowsSavedLivesUntilBack()
    {
        using (var play = new Play("Lives_Saved=3", "Maximum_Lives_Saved=7"))
        {
            play.Do("click 1000 630");
            Assert.True(Play.Shows("high_score_dialog"));
            // The whole high-score text is one label, so both values and the blank line between
            // them must match exactly.
            Assert.True(Play.ShowsText("Lives Saved : 3\n\nMaximum Lives Saved : 7"));
            play.Do("click 1020 80");
            Assert.False(Play.Shows("high_score_dialog"));
        }
    }

    [Fact]
    public void EscapeOpensExitDialogNoOrEscapeClosesItYesQuits()
    {
        using (var play = new Play())
        {
            play.Do("key escape", "wait 0.02");
            Assert.True(Play.Shows("bg_exit"));
            play.Do("click 450 400");
            Assert.False(Play.Shows("bg_exit"));
            // The first escape opens the dialog and the second closes it.
            play.Do("key escape", "key escape", "wait 0.02");
            Assert.False(Play.Shows("bg_exit"));
            play.Do("key escape", "click 780 400");
            Assert.True(Application.quit);
            Assert.Equal(1, play.Printed("quit"));
        }
    }

    [Fact]
    public void DisplayAdIsRequestedOncePerRun()
    {
        using (var play = new Play())
        {
            // The test leaves for the shop and comes back, and the 0.1 s wait adds five frames;
            // the menu scene loads twice, yet the ad line is printed only once.
            play.Do("click 1000 250", "key escape", "wait 0.1");
            Assert.Equal(2, play.Printed("scene MainMenu"));
            Assert.Equal(1, play.Printed("ad: display YOUR_SECTION_ID"));
        }
    }
}
