using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a scene through the host, with a fixed seed and its own saved values, and fails
/// when a behaviour threw during its frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected Scene S;

    protected GameTest()
    {
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        UnityEngine.Random.InitState(7);
    }

    /// <summary>The game at round 1, 2.5 s after start.</summary>
    protected Scene Game()
    {
        S = Scene.Build("game");
        S.Wait(2.5f);
        return S;
    }

    /// <summary>Buys the unit onto the bench and drags it to the cell.</summary>
    protected ChessLogic Field(int index, int row, int column)
    {
        int c = 0;
        while (S.Field.Chess[6, c] != null)
        {
            c++;
        }
        S.Field.CreateChessByIndex(index);
        S.Drag(6, c, row, column);
        return At(row, column);
    }

    protected ChessLogic At(int row, int column) => S.Field.Chess[row, column] == null ? null : S.Field.Chess[row, column].GetComponent<ChessLogic>();

    protected void NextRound()
    {
        S.Key(KeyCode.Space);
        S.Wait(2.1f);
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.Path);
        Assert.Empty(Engine.Errors);
    }
}
