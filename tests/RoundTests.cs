/*
 * Follows the round cycle through the scene host: the round-1 state, Fight and Space as the ways a
 * round ends, the 60-second fight timer, the shop lock, the loser and winner windows, the rival
 * players and the equipped weapon. A round changes between 1.5 s and 2.1 s after a fight ends,
 * which is why the 2.1 s waits are used.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void RoundsBeginAndEndByFightSpaceAndTimer()
    {
        Game();
        Assert.Equal(1, S.Rounds.CurrentRound);
        Assert.Equal(1, S.Gameplay.Gold);
        Assert.Equal(1, S.Gameplay.Level);
        // Every round-1 offer is one of units 0 to 15.
        Assert.All(S.Gameplay.ChessPack, i => Assert.InRange(i, 0, 15));
        Assert.All(S.Gameplay.EnabledSlots, Assert.True);
        Assert.Equal(120, S.Field.ArrayOfChess[3, 2]);
        Assert.Equal(120, S.Field.ArrayOfChess[3, 3]);
        Assert.Contains("BannerText: Round 1", S.Show());

        Assert.True(S.Click("Fight"));
        // With none of the player's own pieces fielded, the fight costs 2 Hp at once, and buying
        // is refused while it lasts.
        Assert.Equal(98, S.Gameplay.Hp);
        Assert.False(S.Click("Buy0"));
        S.Wait(1.5f);
        Assert.Equal(1, S.Rounds.CurrentRound);
        S.Wait(0.6f);
        Assert.Equal(2, S.Rounds.CurrentRound);
        Assert.True(S.Click("Buy0"));

        NextRound();
        Assert.Equal(3, S.Rounds.CurrentRound);

        // A fight whose pieces stand still runs until the 60 s timer moves the game on.
        Field(S.Gameplay.ChessPack[1], 2, 2);
        S.Click("Fight");
        foreach (ChessLogic piece in S.GameField.Friends.Concat(S.GameField.Enemies).Where(p => p != null))
        {
            piece.FightPhaze = false;
        }
        // At 59 s the stalled fight is still running. By 62.1 s the 60 s timer has ended it, and
        // the round has moved to 4.
        S.Wait(59);
        Assert.True(S.Rounds.FightProcessing);
        S.Wait(3.1f);
        Assert.False(S.Rounds.FightProcessing);
        Assert.Equal(4, S.Rounds.CurrentRound);

        // Space during a fight moves on, and the fight's timer ends no later round.
        S.Click("Fight");
        NextRound();
        Assert.Equal(5, S.Rounds.CurrentRound);
        // 61 s covers the abandoned fight's timer and its round change, yet round 5 holds.
        S.Wait(61);
        Assert.Equal(5, S.Rounds.CurrentRound);
    }

    [Fact]
    public void LockedShopKeepsItsPack()
    {
        Game();
        int[] pack = (int[])S.Gameplay.ChessPack.Clone();
        S.Click("Lock");
        Assert.Contains("LockIcon: [Locked]", S.Show());
        NextRound();
        Assert.Equal(pack, S.Gameplay.ChessPack);
        S.Click("Lock");
        NextRound();
        // Unlocked, the next round deals a different pack under the fixed seed.
        Assert.NotEqual(pack, S.Gameplay.ChessPack);
    }

    [Fact]
    public void LosingAllHpShowsTheLoserWindowThatHoldsTheGame()
    {
        Game();
        // 2 Hp is exactly what the empty-board fight costs, so this fight leaves the player at 0.
        S.Gameplay.Hp = 2;
        S.Wait(2);
        S.Click("Fight");
        S.Wait(2.1f);
        string screen = S.Show();
        Assert.Contains("LooserText: You lose!", screen);
        Assert.DoesNotContain("WinnerText", screen);
        Assert.DoesNotContain("BannerText", screen);
        int hp = S.Gameplay.Hp;
        // The loser window holds the game: Fight is refused and Hp stays the same.
        Assert.False(S.Click("Fight"));
        S.Wait(2.1f);
        Assert.Equal(hp, S.Gameplay.Hp);

        Game();
        S.Enemy.Hp = 0;
        NextRound();
        Assert.Contains("WinnerText: You win!", S.Show());
        Assert.DoesNotContain("BannerText", S.Show());
    }

    [Fact]
    public void RivalPlayersAreMadeAtStart()
    {
        Game();
        ChessPlayers players = S.Players;
        // Five rivals, numbered in sequence.
        Assert.Equal(new[] { "Player220", "Player221", "Player222", "Player223", "Player224" }, players.Names);
        Assert.All(players.Hp.Concat(players.Exp).Concat(players.Gold), v => Assert.InRange(v, 1, 99));
        Assert.All(players.Lvl.Concat(players.Figure10), v => Assert.InRange(v, 1, 9));
        Assert.All(players.Tier1.Concat(players.Tier10), v => Assert.InRange(v, 0, 2));
        Assert.All(players.Location10, v => Assert.Equal(10, v));
    }

    [Fact]
    public void OnlyTheEquippedWeaponIsShownInGame()
    {
        PlayerPrefs.SetString("Equipped2", "true");
        Game();
        // Six weapon objects, of which only index 2 is active.
        Assert.Equal(new[] { false, false, true, false, false, false }, S.Equipment.Weapons.Select(w => w.activeSelf));
        Assert.Contains("Weapon2: [Weapon 2]", S.Show());
    }
}
