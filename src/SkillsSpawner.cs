using UnityEngine;

/// <summary>
/// Casts a piece's skill, chosen by its unit's name. Units without a skill do nothing yet.
/// </summary>
public class SkillsSpawner : MonoBehaviour
{
    public void Spawn(ChessLogic Caster)
    {
        GamplayField GameField = GetComponent<GamplayField>();
        string Name = GetComponent<ChessData>().Name[Caster.ChessID];
        ChessLogic[] Foes = Caster.Enemy ? GameField.Friends : GameField.Enemies;

        for (int i = 0; i < Foes.Length; i++)
        {
            ChessLogic Foe = Foes[i];
            if (Foe == null)
            {
                continue;
            }
            // Shadow Fiend hits every opposing piece, Razor only those within 3.5 cells.
            if (Name == "Shadow Fiend" || (Name == "Razor" && Vector2.Distance(Caster.Coordinates, Foe.Coordinates) <= 3.5f))
            {
                Foe.GetMagicDamage(100 * Caster.Tier);
            }
        }
    }
}
