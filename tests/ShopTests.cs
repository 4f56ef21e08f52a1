/*
 * Opens the upgrade shop from the menu and checks its drawing, its circling camera and its lights,
 * and how buying changes the saved values. Prices read off these tests rise with the saved level:
 * grip costs $300 at level 0, $500 at level 1, $800 at level 2 and $1100 at level 3. Each buy goes
 * through a confirmation dialog, then a success or insufficient-funds popup that a click at 640
 * 460 closes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 12 and the shop's rules: the upgrade shop.</summary>
public class ShopTests
{
    /// <summary>
    /// The shop scene is built at the end of the click's frame, and its behaviours start only in
    /// the next frame, so the 0.02 s wait is needed before anything of the shop is drawn.
    /// </summary>
    static Play Shop(params string[] saved) { return new Play(saved).Do("click 1000 250", "wait 0.02"); }

    [Fact]
    public void ShopShowsFundsLevelsAndPricesWhileTheCameraCirclesTheAmbulance()
    {
        using (var play = Shop("EarnedMoney=1234", "Purchase_Ferarri_Grip_Count=2"))
        {
            Assert.True(Play.Shows("banner"));
            Assert.True(Play.ShowsText("$1234"));
            // The left-column labels alternate name and price: grip at saved level 2 costs $800,
            // and the other upgrades at level 0 show their lowest price.
            Assert.Equal(new[] { "GRIP", "$800", "SPEED", "$500", "ACCEL", "$700", "BRAKE", "$500" },
                GUI.drawn.Where(d => d.kind == "label" && d.rect.x < 100).Select(d => d.text));
            // xUnit's integer precision counts decimal places: 0.202 × 1280 = 258.56, so the width
            // must round to 258.6.
            Assert.Equal(0.202f * 1280, GUI.drawn.First(d => d.texture == "dark-red-bar").rect.width, 1);
            Transform camera = GameObject.Find("Main Camera").transform, ambulance = GameObject.Find("Farari").transform;
            Vector3 before = camera.position;
            Assert.Equal(Color.red, Play.Get<Renderer>("Middle_Light").material.color);
            play.Do("wait 1");
            Assert.NotEqual(before, camera.position);
            // Both values are unit vectors, so a distance under 0.05 means the camera faces the
            // ambulance almost exactly.
            Assert.True(Vector3.Distance(camera.forward, (ambulance.position - camera.position).normalized) < 0.05f);
            Assert.Equal(Color.blue, Play.Get<Renderer>("Middle_Light").material.color);
            Assert.Equal(Color.red, Play.Get<Renderer>("Side_Light").material.color);
            // Precision 0 rounds to whole degrees.
            Assert.Equal(18, GameObject.Find("selector").transform.eulerAngles.y, 0);
        }
    }

    [Fact]
    public void BuyingTakesThePriceAndRaisesTheLevel()
    {
        using (var play = Shop("EarnedMoney=1000"))
        {
            play.Do("click 360 130");
            Assert.True(Play.ShowsText("Do you want to purchase Grip\n with amount $300?"));
            play.Do("click 760 460");
            // Paying $300 out of 1000 leaves 700 and raises grip to level 1, after which grip
            // costs $500.
            Assert.Equal(700, PlayerPrefs.GetInt("EarnedMoney"));
            Assert.Equal(1, PlayerPrefs.GetInt("Purchase_Ferarri_Grip_Count"));
            Assert.True(Play.Shows("purchase sucessfully"));
            play.Do("click 640 460");
            Assert.False(Play.Shows("purchase sucessfully"));
            Assert.True(Play.ShowsText("$500"));
        }
    }

    [Fact]
    public void TooLittleMoneyOrNoBuysNothing()
    {
        using (var play = Shop("EarnedMoney=100"))
        {
            // The brake row costs $500 at level 0, more than the 100 held.
            play.Do("click 360 390", "click 760 460");
            Assert.True(Play.Shows("InSufficient_Funds"));
            play.Do("click 640 460", "click 360 390", "click 500 460");
            Assert.False(Play.Shows("purchase"));
            // A refused or declined buy writes no count key to the prefs file.
            Assert.Equal(new[] { "EarnedMoney" }, PlayerPrefs.All().Keys);
            Assert.Equal(100, PlayerPrefs.GetInt("EarnedMoney"));
        }
    }

    [Fact]
    public void SelectAndEscapeGoBackToTheMenu()
    {
        using (var play = Shop())
        {
            play.Do("click 1100 480");
            Assert.Equal("MainMenu", Application.loadedLevelName);
            play.Do("click 1000 250", "key escape");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
    }

    [Fact]
    public void PricesFollowTheLevelsAndNothingIsSoldPastTheTopOrOnAShortBalance()
    {
        using (var play = Shop("EarnedMoney=4100", "Purchase_Ferarri_Grip_Count=3", "Purchase_Ferarri_Speed_Count=4", "Purchase_Ferrari_Acceleration_Count=2", "Purchase_Ferrari_Brake_Count=1"))
        {
            // 4100 is exactly $1100 for grip at level 3 plus $3000 for speed at level 4, so the
            // two buys leave 0.
            Assert.Equal(new[] { "$1100", "$3000", "$1300", "$700" }, GUI.drawn.Where(d => d.kind == "label" && d.text.StartsWith("$") && d.rect.x < 100).Select(d => d.text));
            play.Do("click 360 130", "click 760 460", "click 640 460", "click 360 218", "click 760 460", "click 640 460");
            Assert.Equal(0, PlayerPrefs.GetInt("EarnedMoney"));
            Assert.Equal(4, PlayerPrefs.GetInt("Purchase_Ferarri_Grip_Count"));
            Assert.Equal(5, PlayerPrefs.GetInt("Purchase_Ferarri_Speed_Count"));
            // At levels 4 and 5, with nothing left, neither row opens the purchase dialog.
            play.Do("click 360 130", "click 360 218");
            Assert.False(Play.Shows("purchase"));
        }
        using (var play = Shop("EarnedMoney=499"))
        {
            // 499 is one short of brake's $500, so both the money and the brake level stay as they
            // were.
            play.Do("click 360 390", "click 760 460");
            Assert.True(Play.Shows("InSufficient_Funds"));
            Assert.Equal(499, PlayerPrefs.GetInt("EarnedMoney"));
            Assert.Equal(0, PlayerPrefs.GetInt("Purchase_Ferrari_Brake_Count"));
        }
    }
}
