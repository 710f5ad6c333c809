using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the turn. It gives player 0 the first turn when the match starts, and TurnEnd hands the
/// turn to the next player id, wrapping around. Every Player hears each change.
/// </summary>
public class TurnController : MonoBehaviour
{
    private static readonly List<Player> players = new List<Player>();
    private static int currentTurn;

    public static void AddPlayer(Player player)
    {
        players.Add(player);
    }

    public static void RemovePlayer(Player player)
    {
        players.Remove(player);
    }

    private void Start()
    {
        SetTurn(0);
    }

    public static void TurnEnd()
    {
        SetTurn((currentTurn + 1) % players.Count);
    }

    private static void SetTurn(int id)
    {
        currentTurn = id;
        foreach (var player in players.ToArray())
        {
            player.OnTurnChanged(id);
        }
    }
}
