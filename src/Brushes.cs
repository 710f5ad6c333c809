/*
 * A brush pair that follows a target at a fixed offset. While brushing, it sweeps both brushes
 * back and forth along local X around brush1's starting position. Brush turns the sweep on or off
 * and sets its speed; the owner sets the target.
 */
using UnityEngine;

public class Brushes : MonoBehaviour
{
    [SerializeField]
    private Transform brush1, brush2;

    private bool isMoving;
    private float startLocalX;

    private bool direction;
    private float maxXOffset = 1f;

    private float speed;

    private float speedMultiplier = 15f;

    /// <summary>
    /// Keeps the brushes 5 units further along Z than the target.
    /// </summary>
    private Vector3 targetOffset = new Vector3(0, 0, 5f);

    private Transform target;

    private void Awake()
    {
        startLocalX = brush1.localPosition.x;
    }

    public void Brush(float curSpeed)
    {
        if (curSpeed > 0)
        {
            speed = curSpeed;
            isMoving = true;
        }
        else
        {
            speed = curSpeed;
            isMoving = false;
        }
    }

    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }

    private void Update()
    {
        if (target != null)
        {
            transform.position = target.position + targetOffset;
        }
        
        if (isMoving)
        {
            Vector3 moveVec = direction
                ? Vector3.right * maxXOffset
                : Vector3.left * maxXOffset;

            // Each frame moves 90% of deltaTime * speed * 15 units, which is 0.27 at speed 1 and
            // 0.02 s. Only brush1 decides when to turn, at startLocalX ± 1.
            brush1.localPosition = Vector3.Lerp(brush1.localPosition,
                brush1.localPosition + moveVec * Time.deltaTime * speed * speedMultiplier, 0.9f);
            brush2.localPosition = Vector3.Lerp(brush2.localPosition,
                brush2.localPosition + moveVec * Time.deltaTime * speed * speedMultiplier, 0.9f);

            if (direction)
            {
                if (brush1.localPosition.x  > startLocalX + maxXOffset)
                {
                    direction = !direction;
                }
            }
            else
            {
                if (brush1.localPosition.x < startLocalX - maxXOffset)
                {
                    direction = !direction;
                }
            }
        }
    }
}
