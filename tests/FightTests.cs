/*
 * Drives whole fights through the scene host and checks what they leave behind: the next round,
 * race bonuses as pieces come and go, skills on a five-second clock, the opponent's buying,
 * merging and placing, and a ranged piece's target. The player's pieces stand in rows 0 to 2 and
 * the opponent's in rows 3 to 5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    [Fact]
    public void AFightRunsToItsEndAndThePiecesStandAgain()
    {
        Game();
        ChessLogic piece = Field(0, 2, 2);
        S.Click("Fight");
        Assert.Contains("Timer: 59", S.Show());
        // At most 60 one-second steps, so a fight that never ends fails the next assertion instead
        // of looping forever.
        for (int i = 0; i < 60 && S.Rounds.FightProcessing; i++)
        {
            S.Wait(1);
        }
        Assert.False(S.Rounds.FightProcessing);
        // Exclusive or: exactly one side lost Hp, so the fight had a single loser.
        Assert.True(S.Gameplay.Hp < 100 ^ S.Enemy.Hp < 100);
        S.Wait(2.1f);
        Assert.Equal(2, S.Rounds.CurrentRound);
        ChessLogic fresh = At(2, 2);
        Assert.NotNull(fresh);
        // Uses == rather than Assert.Null, which checks only the reference; == goes through
        // whatever equality the piece's type defines.
        Assert.True(piece == null);
        Assert.Equal(fresh.MaxHp, fresh.Hp);
        // World x follows the column and z the row, so cell (2,2) sits at (2,0,2).
        Assert.True(Vector3.Distance(new Vector3(2, 0, 2), fresh.transform.position) < 0.001f);
        Assert.False(fresh.FightPhaze);
    }

    [Fact]
    public void SynergiesFollowTheBoard()
    {
        Game();
        ChessLogic boar = Field(0, 0, 0);
        Field(5, 0, 1);
        Assert.Equal(boar.Base_Armor, boar.Armor);
        Field(7, 0, 2);
        Assert.Equal(boar.Base_Armor + 5, boar.Armor);

        // Three humans cut the other side's damage by 10%.
        ChessLogic rat = At(3, 2);
        Assert.Equal(rat.Base_Damage, rat.Damage);
        Field(2, 1, 0);
        Field(10, 1, 1);
        Field(12, 1, 2);
        // Integer division: a base damage of 25 would become 25 - 2 = 23.
        Assert.Equal(rat.Base_Damage - rat.Base_Damage / 10, rat.Damage);

        // One demon gets half again its damage, two get none, a foe's demon hunter cancels it.
        ChessLogic fiend = Field(40, 2, 0);
        // Times 3, then halved in whole numbers: a base of 35 gives 52.
        Assert.Equal(fiend.Base_Damage * 3 / 2, fiend.Damage);
        Field(50, 2, 1);
        Assert.Equal(fiend.Base_Damage, fiend.Damage);
        S.Sell(2, 1);
        Assert.Equal(fiend.Base_Damage * 3 / 2, fiend.Damage);
        // Enemy unit 14 goes straight into row 4, column 4, at tier 1, and CheckSlots is called by
        // hand to recompute the bonuses.
        S.Field.CreateEnemyByIndex(14, 4, 4, 1);
        S.Field.CheckSlots();
        Assert.Equal(fiend.Base_Damage, fiend.Damage);
    }

    [Fact]
    public void SkillsHitAtFiveSeconds()
    {
        Game();
        S.Field.CreateEnemyByIndex(127, 5, 5, 1);
        ChessLogic fiend = Field(40, 2, 0);
        S.Click("Fight");
        ChessLogic[] foes = S.GameField.Enemies.Where(e => e != null).ToArray();
        foreach (ChessLogic piece in foes)
        {
            piece.FightPhaze = false;
        }
        // With no damage and a far-off attack timer, the fiend's own hits add nothing. Any Hp the
        // foes lose comes from its skill, and the stopped foes change nothing.
        fiend.Damage = 0;
        fiend.TimerToAction = 1000;
        // At 4.8 s nobody is hurt; by 5.2 s every foe has lost 100, even the one at (5,5), about
        // 5.8 cells from (2,0).
        S.Wait(4.8f);
        Assert.All(foes, f => Assert.Equal(f.MaxHp, f.Hp));
        S.Wait(0.4f);
        Assert.All(foes, f => Assert.Equal(f.MaxHp - 100, f.Hp));

        // Razor reaches only the pieces within 3.5 cells.
        Game();
        S.Field.CreateEnemyByIndex(127, 5, 5, 1);
        ChessLogic razor = Field(41, 2, 2);
        ChessLogic near = At(3, 2);
        ChessLogic far = At(5, 5);
        S.Click("Fight");
        // Distances from (2,2): (3,2) is 1, (3,3) about 1.41 and (5,5) about 4.24, so only the
        // last is beyond 3.5.
        near.FightPhaze = far.FightPhaze = At(3, 3).FightPhaze = false;
        razor.Damage = 0;
        razor.TimerToAction = 1000;
        S.Wait(5.2f);
        Assert.Equal(near.MaxHp - 100, near.Hp);
        Assert.Equal(far.MaxHp, far.Hp);
    }

    [Fact]
    public void TheOpponentBuysFieldsAndMerges()
    {
        Game();
        NextRound();
        NextRound();
        ChessEnemyAI ai = S.Enemy;
        ai.ExtraChess[0] = ai.ExtraChess[1] = ai.ExtraChess[2] = 9;
        ai.ExtraChessTiers[0] = ai.ExtraChessTiers[1] = ai.ExtraChessTiers[2] = 1;
        // Expected income is a tenth of the gold plus 2, so 25 gold would become 25 + 2 + 2 = 29.
        int gold = ai.Gold + ai.Gold / 10 + 2;
        int pool = S.Gameplay.ChessPool.Sum();
        NextRound();
        Assert.Equal(4, S.Rounds.CurrentRound);
        // The opponent spends 0 to 2 gold, and the shared pool shrinks by exactly the gold spent,
        // one piece per gold.
        Assert.InRange(gold - ai.Gold, 0, 2);
        Assert.Equal(pool - S.Gameplay.ChessPool.Sum(), gold - ai.Gold);

        int[] all = ai.FieldChess.Concat(ai.ExtraChess).ToArray();
        int[] tiers = ai.FieldChessTiers.Concat(ai.ExtraChessTiers).ToArray();
        Assert.Contains(Enumerable.Range(0, all.Length), i => all[i] == 9 && tiers[i] == 2);
        Assert.DoesNotContain(Enumerable.Range(0, all.Length), i => all[i] == 9 && tiers[i] == 1);

        ChessLogic[] fielded = Enumerable.Range(3, 3).SelectMany(r => Enumerable.Range(0, 6).Select(c => At(r, c))).Where(p => p != null).ToArray();
        Assert.InRange(fielded.Length, 1, ai.Level);
        Assert.All(fielded, p => Assert.True(p.Enemy));
        // Coordinates.x holds the row: melee pieces must stand in row 3 and ranged ones in row 4.
        Assert.All(fielded, p => Assert.Equal(p.Ranged ? 4 : 3, (int)p.Coordinates.x));

        // A bench of more than twenty units is rated to its last slot.
        for (int i = 0; i < 24; i++)
        {
            // i % 12 gives each of units 0 to 11 exactly twice, so no three equal pieces can
            // merge; unit 80 then sits in index 24.
            ai.ExtraChess[i] = i % 12;
            ai.ExtraChessTiers[i] = 1;
        }
        ai.ExtraChess[24] = 80;
        ai.ExtraChessTiers[24] = 3;
        NextRound();
        Assert.Contains(80, ai.FieldChess);
    }

    [Fact]
    public void ARangedPieceOnTheEdgeTargetsTwoCellsAway()
    {
        Game();
        ChessLogic archer = Field(1, 2, 0);
        // Seen from the archer at (2,0), cells (0,0), (4,0) and (2,2) are 2 away, while (0,1),
        // (4,1), (1,2) and the opponent's (3,2) are about 2.24 away; no cell at distance 1 is
        // taken.
        foreach ((int row, int column) in new[] { (0, 0), (4, 0), (0, 1), (4, 1), (1, 2), (2, 2) })
        {
            S.Field.CreateEnemyByIndex(120, row, column, 1);
        }
        S.Click("Fight");
        Assert.True(archer.Targeted);
        Assert.Equal(2, Vector2.Distance(archer.Coordinates, archer.Target.Coordinates));
    }
}
