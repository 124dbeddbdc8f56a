/*
 * Checks the menu scene against saved values: an ad's reward, the 23-hour reset of ad charges and
 * the sweets allowance, and buying and equipping weapons with sweets, which the next game scene
 * then shows.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void AnAdGivesTwoSweetsAndACharge()
    {
        S = Scene.Build("menu");
        S.Frame();
        Assert.True(S.Click("Ad"));
        Assert.Equal(2, PlayerPrefs.GetInt("Sweets"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdCharges"));
        Assert.Contains("Sweets: 2", S.Show());
    }

    [Fact]
    public void ChargesAndTheAllowanceResetAfter23Hours()
    {
        // Three charges used and no allowance left, at the given hours ago; then the menu opens.
        void OpenMenuAfter(double hours)
        {
            // Convert.ToString writes the time in the current culture's date format.
            string then = Convert.ToString(DateTime.Now.AddHours(-hours));
            PlayerPrefs.SetInt("AdCharges", 3);
            PlayerPrefs.SetString("LastEnergyTime", then);
            PlayerPrefs.SetString("LastLoginTime", then);
            PlayerPrefs.SetInt("SweetsLeft", 0);
            S = Scene.Build("menu");
            S.Frame();
        }

        // 23.5 hours back is past the limit, so the charges drop to 0 and the allowance returns to
        // 10.
        OpenMenuAfter(23.5);
        Assert.Equal(0, PlayerPrefs.GetInt("AdCharges"));
        Assert.Equal(0, S.Ad.Charges);
        Assert.Equal(10, PlayerPrefs.GetInt("SweetsLeft"));

        // Within 23 hours both stay.
        OpenMenuAfter(22);
        Assert.Equal(3, S.Ad.Charges);
        Assert.Equal(0, PlayerPrefs.GetInt("SweetsLeft"));
    }

    [Fact]
    public void WeaponsAreBoughtWithSweetsAndEquippedAlone()
    {
        PlayerPrefs.SetInt("Sweets", 10);
        PlayerPrefs.SetString("Equipped0", "true");
        S = Scene.Build("menu");
        S.Frame();
        S.Click("Weapon2");
        // Weapon 2 costs more than the 10 sweets held, so nothing is taken and it stays unbought.
        Assert.Equal(10, PlayerPrefs.GetInt("Sweets"));
        Assert.False(S.Menu.Weapons[2].IsReady);

        S.Click("Weapon1");
        // Weapon 1 costs 8, leaving 10 - 8 = 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Sweets"));
        Assert.True(S.Menu.Weapons[1].IsReady);
        string screen = S.Show();
        Assert.DoesNotContain("PriceText1", screen);
        // Once bought but not yet equipped, the label shows at 0.4 alpha.
        Assert.Contains("Equipped1: Equipped (colour 1 1 1 0.4)", screen);

        // A second click on the bought weapon equips it and unequips weapon 0, so only one weapon
        // is marked true.
        S.Click("Weapon1");
        Assert.Equal("true", PlayerPrefs.GetString("Equipped1"));
        Assert.Equal("false", PlayerPrefs.GetString("Equipped0"));
        Assert.Contains("Equipped1: Equipped (colour 0.43 1 0.5 1)", S.Show());

        // The next game shows that weapon.
        S = Scene.Build("game");
        S.Frame();
        Assert.True(S.Equipment.Weapons[1].activeSelf);
        Assert.False(S.Equipment.Weapons[0].activeSelf);
    }
}
