/*
 * Checks single hits on standing pieces: armour turned into resistance, evasion, block, magic
 * damage, negative armour, crits with lifesteal, regeneration and death. Most tests use the
 * opponent's round-1 piece at (3,2) with its armour zeroed, so the numbers follow only from what
 * each test sets.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The damage rules a fight rests on, on pieces standing on the board.
/// </summary>
public class RuleTests : GameTest
{
    ChessLogic Rat()
    {
        ChessLogic rat = At(3, 2);
        rat.Armor = 0;
        // A frame lets the piece recompute its resistance from the armour just set.
        S.Frame();
        return rat;
    }

    [Fact]
    public void ArmourEvasionAndBlockShapeTheDamage()
    {
        Game();
        ChessLogic rat = Rat();
        rat.Armor = 10;
        S.Frame();
        // Armour 10 gives 37 resistance, so a hit of 100 takes 63.
        Assert.Equal(37, rat.PhysResist);
        rat.GetDamage(100);
        Assert.Equal(rat.MaxHp - 63, rat.Hp);

        rat.Hp = rat.MaxHp;
        rat.Evasion = 100;
        rat.GetDamage(100);
        Assert.Equal(rat.MaxHp, rat.Hp);
        Assert.Contains(": Miss", S.Show());

        rat.Evasion = 0;
        rat.BlockChance = 100;
        rat.GetDamage(100);
        // Hp was reset after the miss; 31 is the 63 of an unblocked hit, halved and rounded down.
        Assert.Equal(rat.MaxHp - 31, rat.Hp);
        rat.Hp = rat.MaxHp;
        // 101 magic damage takes 50, half rounded down, with armour still at 10.
        rat.GetMagicDamage(101);
        Assert.Equal(rat.MaxHp - 50, rat.Hp);

        // Negative armour adds damage, less than the raw hit again.
        rat.BlockChance = 0;
        // Block was just cleared, so this hit lands whole.
        rat.Armor = -13;
        S.Frame();
        rat.Hp = rat.MaxHp;
        rat.GetDamage(100);
        Assert.Equal(rat.MaxHp - 145, rat.Hp);
    }

    [Fact]
    public void CritsMultiplyAndLifestealHeals()
    {
        Game();
        ChessLogic boar = Field(0, 2, 2);
        ChessLogic rat = Rat();
        boar.Target = rat;
        boar.CriticalChance = 100;
        boar.CriticalStrike = 3;
        boar.Lifesteal = 0.5f;
        boar.Hp = 100;
        boar.PerformAttack();
        // Lifesteal heals at once by half the tripled hit: a Damage of 20 would deal 60 and raise
        // the boar from 100 to 130.
        Assert.Equal(100 + boar.Damage * 3 / 2, boar.Hp);
        // The hit reaches the rat only later, so its Hp is read after 0.5 s.
        S.Wait(0.5f);
        Assert.Equal(rat.MaxHp - boar.Damage * 3, rat.Hp);
        Assert.Contains(": " + boar.Damage * 3, S.Show());
    }

    [Fact]
    public void RegenStopsAtMaxHp()
    {
        Game();
        ChessLogic boar = Field(0, 2, 2);
        boar.HpRegen = 50;
        boar.Hp = boar.MaxHp - 10;
        // Set by hand, since no fight is running.
        boar.FightPhaze = true;
        S.Frame();
        Assert.Equal(boar.MaxHp, boar.Hp);
    }

    [Fact]
    public void DeathClearsThePieceFromTheFight()
    {
        Game();
        Field(0, 2, 2);
        S.Click("Fight");
        ChessLogic rat = At(3, 2);
        rat.GetMagicDamage(1000);
        Assert.Null(S.GameField.ArrayOfFigures[3, 2]);
        Assert.False(S.GameField.RoundEnemy[3, 2]);
        // 666 marks an empty cell here, as in ArrayOfChess.
        Assert.Equal(666, S.GameField.RoundChess[3, 2]);
        Assert.DoesNotContain(rat, S.GameField.Enemies);
        // The opponent's other piece at (3,3) still stands, so the fight goes on.
        Assert.True(S.Rounds.FightProcessing);
        S.Frame();
        // The piece is gone only after a frame; == is used because Assert.Null checks just the
        // reference.
        Assert.True(rat == null);
    }
}
