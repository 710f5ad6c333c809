/*
 * Plays a bot turn automatically through the states set up by Control. Entering canThrow spawns a
 * stone at the turn zone and starts MakeThrow, which waits, picks an angle and power from the
 * current BotDifficult, shows the aim arrow, then throws and switches to brushMode. Brushing
 * steers the stone toward the home zone until it passes the brush end point. The stone's stop
 * callback then moves to ThrowEnded, which ends the turn.
 */
using System.Collections;
using UnityEngine;

public class BotControl : Control
{
    [SerializeField]
    private BotDifficult[] difficults;

    public int currentDifficult;

    public override void CanThrowStart()
    {
        GameObject go = Instantiate(ItemManager.Instance.GetStone(myPlayer.selectedStonesId), PointsManager.Instance.turnZonePoint.position, Quaternion.identity);
        currentThrowStone = go.GetComponent<Stone>();
        currentThrowStone.Initialize(myPlayer, handId);
        myPlayer.AddStone(currentThrowStone);
        StartCoroutine(MakeThrow());
    }

    private IEnumerator MakeThrow()
    {
        yield return new WaitForSeconds(.5f);
        
        float angle = difficults[currentDifficult].GetThrowAngle();
        float pwr = difficults[currentDifficult].GetThrowPower();
        var clickPoint = GetClickPoint(angle, pwr);
        var throwVector = transform.InverseTransformDirection(clickPoint - currentThrowStone.transform.position);
        throwVector = throwVector.normalized;
        var q = Quaternion.LookRotation(clickPoint - currentThrowStone.transform.position);
            
        // The arrow sits at the aim point while that point is under 15 units from the turn zone.
        // Farther points are placed 15 units along the throw direction, so the arrow length stays
        // at most 15.
        if (Vector3.Distance(clickPoint, PointsManager.Instance.turnZonePoint.position) < 15f)
        {
            arrow.DrawArrow(clickPoint + Vector3.up * 0.2f, q, Vector3.Distance(clickPoint, PointsManager.Instance.turnZonePoint.position));
        }
        else
        {
            var newClickPoint = PointsManager.Instance.turnZonePoint.position + throwVector * 15f +
                                Vector3.up * 0.2f;
            arrow.DrawArrow(newClickPoint, q, 15f);
        }

        StartCoroutine(ThrowAfterDelay(throwVector, pwr, 1f));
    }

    public void OnStoneStopped()
    {
        currentThrowStone.RemoveOnStopListener(OnStoneStopped);
        stateMachine.CurrentState = ControlPeriod.ThrowEnded;
    }

    private void OnDestroy()
    {
        if (currentThrowStone != null)
        {
            currentThrowStone.RemoveOnStopListener(OnStoneStopped);
        }
    }

    /// <summary>
    /// A fresh object has identity rotation, so turning it by angle around Y turns world forward.
    /// The point pwr units along that direction is returned; angle 0 and pwr 5 from the origin give
    /// (0,0,5).
    /// </summary>
    public Vector3 GetClickPoint(float angle, float pwr)
    {
        GameObject tempPlayerObject = new GameObject();
        tempPlayerObject.transform.position = currentThrowStone.transform.position;
        tempPlayerObject.transform.rotation *= Quaternion.Euler(0f, angle, 0f);

        var lookPoint = tempPlayerObject.transform.position + tempPlayerObject.transform.forward * pwr;
        Destroy(tempPlayerObject);
        return lookPoint;
    }

    public override void ThrowEndedStart()
    {
        myPlayer.MyTurnsEnded();
        TurnController.TurnEnd();
    }

    public override void BrushModeStart()
    {
        CameraController.Instance.SetParamTarget(CameraController.FollowType.followBall,currentThrowStone.transform);
        CameraController.Instance.SetFollowType(CameraController.FollowType.followBall);
        GameObject go = Instantiate(
            ItemManager.Instance.GetBrush(myPlayer.selectedBrushesId),
            new Vector3(999,999,999),
            Quaternion.identity);
        currentBrushes = go.GetComponent<Brushes>();
        currentBrushes.SetTarget(currentThrowStone.transform);
    }

    public override void BrushModeUpdate()
    {
        var stonePos = currentThrowStone.transform.position;
        // Brushing runs only while the stone is short of the brush end point on Z. The else branch
        // then runs once, because a destroyed Brushes compares equal to null from the next frame.
        if (stonePos.z < PointsManager.Instance.brushEndPoint.transform.position.z)
        {
            Vector3 brushVector = (PointsManager.Instance.homeZonePoint.position - currentThrowStone.transform.position).normalized;

            // Only the sign of X survives, replaced by brushXPower. A stone at (2,0,10) heading
            // for home at (0,0,40) gives about (-0.07,0,1), so X becomes -brushXPower and a Z near
            // 1 passes the 0.1 check.
            brushVector.x = brushVector.x > 0 ? difficults[currentDifficult].brushXPower : -difficults[currentDifficult].brushXPower;
            if (brushVector.z > 0.1f)
            {
                currentThrowStone.BrushStone(brushVector, 1f);
                currentBrushes.Brush(1f);
            }
            else
            {
                currentBrushes.Brush(0f);
            }
        } 
        else if (currentBrushes != null)
        {
            CameraController.Instance.SetFollowType(CameraController.FollowType.observeHome);
            Destroy(currentBrushes.gameObject);
        }
    }

    public override void BrushModeExit()
    {
        if (currentBrushes != null)
        {
            Destroy(currentBrushes.gameObject);
        }
    }

    private IEnumerator ThrowAfterDelay(Vector3 throwVector, float pwr, float delay)
    {
        yield return new WaitForSeconds(delay);
        
        Debug.Log("Бот ебнул " + throwVector);
        arrow.HideArrow();
        currentThrowStone.Throw(throwVector * pwr);
        stateMachine.CurrentState = ControlPeriod.brushMode;
        
        // OnStoneStopped unsubscribes itself and moves to ThrowEnded; OnDestroy removes it if the
        // control is destroyed first.
        currentThrowStone.AddOnStopListener(OnStoneStopped);
    }
}
