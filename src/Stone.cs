using System;
using UnityEngine;

/// <summary>
/// A thrown stone slides on the ice: friction slows it, it curls a little to its hand's side and
/// sweeping pushes it on. When it comes to rest it tells its stop listeners once.
/// </summary>
public class Stone : MonoBehaviour
{
    [SerializeField]
    private float friction = 0.6f;
    [SerializeField]
    private float curl = 0.02f;
    /// <summary>
    /// Kept below friction, so a swept stone still stops.
    /// </summary>
    [SerializeField]
    private float brushPower = 0.2f;

    private Player owner;
    private int hand;
    private Vector3 velocity;
    private bool isMoving;
    private Action onStop;

    public void Initialize(Player newOwner, int newHand)
    {
        owner = newOwner;
        hand = newHand;
    }

    public void Throw(Vector3 force)
    {
        velocity = force;
        isMoving = true;
    }

    public void BrushStone(Vector3 direction, float power)
    {
        if (isMoving)
        {
            velocity += direction.normalized * (brushPower * power * Time.deltaTime);
        }
    }

    public void AddOnStopListener(Action listener)
    {
        onStop += listener;
    }

    public void RemoveOnStopListener(Action listener)
    {
        onStop -= listener;
    }

    private void Update()
    {
        if (!isMoving)
        {
            return;
        }

        // Hand 0 curls toward negative X, hand 1 toward positive X.
        velocity.x += (hand == 0 ? -curl : curl) * Time.deltaTime;
        float speed = velocity.magnitude - friction * Time.deltaTime;
        if (speed > 0)
        {
            velocity = velocity.normalized * speed;
            transform.position += velocity * Time.deltaTime;
        }
        else
        {
            velocity = Vector3.zero;
            isMoving = false;
            onStop?.Invoke();
        }
    }
}
