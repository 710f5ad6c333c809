using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of the match. It hears turn changes from TurnController and keeps the stones it threw.
/// </summary>
public class Player : MonoBehaviour
{
    public int myId;
    public int selectedStonesId;
    public int selectedBrushesId;

    public readonly List<Stone> stones = new List<Stone>();
    public int turnsEnded;

    public virtual void Awake()
    {
        TurnController.AddPlayer(this);
    }

    private void OnDestroy()
    {
        TurnController.RemovePlayer(this);
    }

    public virtual void OnTurnChanged(int id)
    {
        
    }

    public virtual void SetDifficult(int id)
    {
        
    }

    public virtual void SetHand(int id)
    {
        
    }

    public void AddStone(Stone stone)
    {
        stones.Add(stone);
    }

    public void MyTurnsEnded()
    {
        turnsEnded++;
    }
}
