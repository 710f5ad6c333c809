/*
 * A computer-driven Player that picks random stone and brush items on Awake and forwards turn,
 * difficulty and hand settings to its BotControl.
 */
using UnityEngine;

public class Bot : Player
{
    [SerializeField]
    private BotControl botControl;

    public override void Awake()
    {
        base.Awake();
        selectedStonesId = ItemManager.Instance.GetRandomStoneId();
        selectedBrushesId = ItemManager.Instance.GetRandomBrushesId();
        botControl.myPlayer = this;
    }

    public override void OnTurnChanged(int id)
    {
        // Only a matching id switches the control to canThrow, which starts the automatic throw.
        if (myId == id)
        {
            Debug.Log("Ход бота");
            botControl.stateMachine.CurrentState = Control.ControlPeriod.canThrow;
        }
    }

    public override void SetDifficult(int id)
    {
        botControl.currentDifficult = id;
    }

    public override void SetHand(int id)
    {
        botControl.SetHandId(id);
    }
}
