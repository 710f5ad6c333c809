/*
 * Base for a player's turn controller, built on a four-state machine whose start, update and exit
 * hooks are empty virtual methods for subclasses to override. Update ticks the machine each frame,
 * so the current state's update hook runs once per frame. Throw and brush multipliers stay at 1
 * until balance data arrives.
 */
using Gamelogic.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Control : MonoBehaviour
{
    public Player myPlayer;
    /// <summary>
    /// Created in Awake, so it must not be used before Awake has run.
    /// </summary>
    public StateMachine<ControlPeriod> stateMachine;
    public enum ControlPeriod
    {
        canThrow,
        brushMode,
        ThrowEnded,
        waitForEnemyTurn
    }
    
    protected Stone currentThrowStone;
    protected Brushes currentBrushes;
    [SerializeField]
    protected Arrow arrow;

    protected int handId;
    protected float throwMultiplier = 1f;
    protected float brushMultiplier = 1f;

    private void Awake()
    {
        stateMachine = new StateMachine<ControlPeriod>();
        stateMachine.AddState(ControlPeriod.canThrow, CanThrowStart, CanThrowUpdate, CanThrowExit);
        stateMachine.AddState(ControlPeriod.brushMode, BrushModeStart, BrushModeUpdate, BrushModeExit);
        stateMachine.AddState(ControlPeriod.ThrowEnded, ThrowEndedStart, ThrowEndedUpdate, ThrowEndedExit);
        stateMachine.AddState(ControlPeriod.waitForEnemyTurn, WaitForEnemyTurnStart, WaitForEnemyTurnUpdate, WaitForEnemyTurnExit);
        
        // If balance is already loaded the callback runs at once; otherwise it waits for the
        // loader's event. A null game balance leaves the multipliers unchanged.
        BalanceLoader.AddOnBalanceLoadedListener(OnBalanceLoaded);
    }

    private void OnBalanceLoaded()
    {
        var balance = BalanceLoader.GetGameBalance();
        if (balance != null)
        {
            throwMultiplier = balance.throwPowerMultiplier;
            brushMultiplier = balance.brushPowerMultiplier;
        }
    }

    private void OnDestroy()
    {
        BalanceLoader.RemoveOnBalanceLoadedListener(OnBalanceLoaded);
    }

    /// <summary>
    /// BotControl passes this to each spawned stone's Initialize.
    /// </summary>
    public void SetHandId(int id)
    {
        handId = id;
    }
    
    public virtual void Update()
    {
        stateMachine.Update();
    }

    public virtual void CanThrowStart()
    {
        
    }
    
    public virtual void CanThrowUpdate()
    {
        
    }
    
    public virtual void CanThrowExit()
    {
        
    }
    
    public virtual void BrushModeStart()
    {
        
    }
    
    public virtual void BrushModeUpdate()
    {
        
    }
    
    public virtual void BrushModeExit()
    {
        
    }
    
    public virtual void ThrowEndedStart()
    {
        
    }
    
    public virtual void ThrowEndedUpdate()
    {
        
    }
    
    public virtual void ThrowEndedExit()
    {
        
    }
    
    public virtual void WaitForEnemyTurnStart()
    {
        
    }
    
    public virtual void WaitForEnemyTurnUpdate()
    {
        
    }
    
    public virtual void WaitForEnemyTurnExit()
    {
        
    }
}
