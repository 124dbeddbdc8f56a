/*
 * Checks the shop and the bench: buying into the first free cell of bench row 6, merging three
 * equal pieces, buying experience, dragging within the player's rows 0 to 2, selling, and the info
 * window opened by a tap. Gold, pack and experience are set directly on Gameplay to reach each
 * case.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingPaysAndPutsThePieceOnTheBench()
    {
        Game();
        int unit = S.Gameplay.ChessPack[0];
        int pool = S.Gameplay.ChessPool[unit];
        Assert.True(S.Click("Buy0"));
        // The round-1 gold of 1 buys exactly one offer, which lands in the first bench cell (6,0).
        Assert.Equal(0, S.Gameplay.Gold);
        Assert.Equal(unit, At(6, 0).ChessID);
        Assert.Equal(pool - 1, S.Gameplay.ChessPool[unit]);
        Assert.False(S.Gameplay.EnabledSlots[0]);
        Assert.DoesNotContain("Name0:", S.Show());

        // Too little gold: nothing changes.
        S.Click("Buy1");
        Assert.Null(At(6, 1));
        Assert.True(S.Gameplay.EnabledSlots[1]);
        Assert.Equal(0, S.Gameplay.Gold);
    }

    [Fact]
    public void ThreeEqualPiecesMergeIntoTheNextTier()
    {
        Game();
        S.Gameplay.Gold = 10;
        S.Gameplay.ChessPack = new[] { 3, 3, 3, 3, 3 };
        S.Click("Buy0");
        // The first copy moves to the field, which frees (6,0) for the next buy.
        S.Drag(6, 0, 1, 1);
        S.Click("Buy1");
        // The third copy completes the set: the merged piece stays on the field cell (1,1), and
        // the bench copies are removed.
        S.Click("Buy2");
        ChessLogic merged = At(1, 1);
        Assert.Equal(2, merged.Tier);
        // Tier 2 doubles the unit's listed health, and the sell cost becomes 1 gold times tier 2.
        Assert.Equal(2 * S.Data.Health[3], merged.MaxHp);
        Assert.Equal(2, merged.GetComponent<ChessBase>().SellCost);
        Assert.Null(At(6, 0));
        Assert.Null(At(6, 1));
        Assert.Equal(1, S.Field.Slots);
    }

    [Fact]
    public void ExperienceCostsFiveGold()
    {
        Game();
        S.Gameplay.Gold = 5;
        S.Click("AddExp");
        Assert.Equal(0, S.Gameplay.Gold);
        Assert.Equal(5, S.Gameplay.Exp);
        // 5 experience crosses two thresholds at once, taking the level from 1 to 3.
        Assert.Equal(3, S.Gameplay.Level);

        S.Gameplay.Gold = 4;
        S.Click("AddExp");
        // 4 gold is too little, so gold and experience are unchanged.
        Assert.Equal(4, S.Gameplay.Gold);
        Assert.Equal(5, S.Gameplay.Exp);

        // Past the last threshold both sides keep the top level.
        int top = S.Gameplay.ExpLevels.Length - 2;
        // From 5 short of the last threshold, two buys of 5 go past it, and the level must stop at
        // ExpLevels.Length - 2.
        S.Gameplay.Exp = S.Gameplay.ExpLevels[^1] - 5;
        S.Gameplay.Gold = 10;
        S.Click("AddExp");
        S.Click("AddExp");
        Assert.Equal(top, S.Gameplay.Level);
        S.Enemy.Exp = S.Enemy.ExpLevels[^1] - 5;
        // The opponent levels through its own TimeToLevelUp and must stop at the same top level.
        S.Enemy.TimeToLevelUp();
        S.Enemy.TimeToLevelUp();
        Assert.Equal(top, S.Enemy.Level);
    }

    [Fact]
    public void DraggingMovesOnlyToFreeCellsOfYourSide()
    {
        Game();
        S.Click("Buy0");
        GameObject piece = S.Field.Chess[6, 0];
        S.Drag(6, 0, 1, 2);
        S.Wait(1);
        Assert.Equal(piece, S.Field.Chess[1, 2]);
        Assert.Null(S.Field.Chess[6, 0]);
        Assert.Equal(S.Gameplay.ChessPack[0], S.Field.ArrayOfChess[1, 2]);
        // The unit number moves to the new cell, and 666 marks the emptied bench cell.
        Assert.Equal(666, S.Field.ArrayOfChess[6, 0]);
        Assert.Equal(1, S.Field.Slots);
        // World x is the column and z the row, so cell (1,2) sits at (2,0,1).
        Assert.True(Vector3.Distance(new Vector3(2, 0, 1), piece.transform.position) < 0.001f);
        // At level 1 a single field piece is the limit, hence 1 / 1.
        Assert.Contains("Units: 1 / 1", S.Show());

        // Row 4 is the opponent's half, so the drag is refused and the piece stays at (1,2).
        S.Drag(1, 2, 4, 2);
        Assert.Equal(piece, S.Field.Chess[1, 2]);
        Assert.Null(S.Field.Chess[4, 2]);
        // The opponent's pieces cannot be dragged.
        S.Drag(3, 2, 2, 2);
        Assert.Null(S.Field.Chess[2, 2]);
    }

    [Fact]
    public void SellingPaysCostTimesTier()
    {
        Game();
        S.Click("Buy0");
        S.Gameplay.Gold = 3;
        S.Sell(6, 0);
        // The sale price is cost times tier: 1 × 1 added to 3 gives 4.
        Assert.Equal(4, S.Gameplay.Gold);
        Assert.Null(S.Field.Chess[6, 0]);
        Assert.Equal(666, S.Field.ArrayOfChess[6, 0]);
        S.Wait(0.1f);
        Assert.DoesNotContain("(6,0)", S.Show());
    }

    [Fact]
    public void TappingOpensTheInfoWindowAndCloseHidesIt()
    {
        Game();
        ChessLogic piece = Field(40, 2, 2);
        Field(50, 2, 3);
        S.Tap(2, 2);
        string screen = S.Show();
        Assert.Contains("InfoName: Shadow Fiend", screen);
        Assert.Contains("InfoHp: " + piece.Hp, screen);
        Assert.Contains("InfoRaceText: " + S.Data.RaceText[40], screen);
        Assert.Contains("InfoAbilityText: After 5s delay", screen);
        // Two demons: the demon bonus is off, so no race icon; the warlock is alone.
        Assert.DoesNotContain("Effect0: [Race Demon]", screen);
        // Close returns true while the window is open and false once it is hidden.
        Assert.True(S.Click("Close"));
        Assert.DoesNotContain("InfoName: Shadow Fiend", S.Show());
        Assert.False(S.Click("Close"));

        // Selling the second demon at (2,3) leaves the fiend alone, so a new tap shows the demon
        // bonus icon.
        S.Sell(2, 3);
        S.Tap(2, 2);
        Assert.Contains("Effect0: [Race Demon]", S.Show());
    }
}
