/*
 * Moves and turns the camera smoothly toward a target using per-mode settings. Each FollowType has
 * a FollowParams entry with an offset, angle offset, target and instant-snap flag. Awake fills the
 * turn zone and home zone targets from PointsManager; the ball target is set at run time through
 * SetParamTarget. SetFollowType makes a mode current, and Update eases toward it every frame.
 */
using System;
using System.Linq;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [Serializable]
    public class FollowParams
    {
        public Vector3 offset;
        public Vector3 angleOffset;
        public bool isInstant;
        public Transform target;
        public FollowType type;
    }

    [SerializeField]
    private FollowParams[] followParams;

    [SerializeField]
    private Vector3 currentOffset = Vector3.zero;
    
    private FollowParams currentParams;
    
    private float moveLerpMultiplier = 2f;
    private float rotationLerpMultiplier = 2f;

    public enum FollowType
    {
        turnZone, followBall, observeHome
    }
    
    private FollowType previousFollowType;
    private FollowType currentFollowType;

    private Transform target;

    private static CameraController instance;

    /// <summary>
    /// The first CameraController found is cached on first use and reused afterwards.
    /// </summary>
    public static CameraController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraController>();
            }

            return instance;
        }
    }

    private void Awake()
    {
        FollowParams tzParams = followParams.FirstOrDefault(p =>
            p.type == FollowType.turnZone);
        if (tzParams != null)
        {
            tzParams.target = PointsManager.Instance.turnZonePoint;
        }
        
        FollowParams hzParams = followParams.FirstOrDefault(p =>
            p.type == FollowType.observeHome);
        if (hzParams != null)
        {
            hzParams.target = PointsManager.Instance.homeZonePoint;
        }
    }

    private void Update()
    { 
        if (target != null)
        {
            // The easing factor is deltaTime * 2, about 0.033 of the remaining gap per frame at 60
            // fps. The look rotation is then turned by the mode's angle offset.
            transform.position = Vector3.Lerp(transform.position, target.transform.position + currentOffset,
                Time.deltaTime * moveLerpMultiplier);
            
            Vector3 angleOffset = currentParams?.angleOffset ?? Vector3.zero;
            Quaternion q = Quaternion.LookRotation(target.position - transform.position) * Quaternion.Euler(angleOffset.x, angleOffset.y, angleOffset.z);
            transform.rotation = Quaternion.Lerp(transform.rotation, q, Time.deltaTime * rotationLerpMultiplier);
        }
    }

    public void SetGlobalTarget(Transform newTarget)
    {
        target = newTarget;
    }
    
    public void SetParamTarget(FollowType type, Transform newTarget)
    {
        FollowParams param = followParams.FirstOrDefault(p => p.type == type);
        if (param != null)
        {
            param.target = newTarget;
        }
    }

    public void SetFollowType(FollowType newType)
    {
        // Only the first entry of a type is used; if none exists, nothing changes, including the
        // previous type. A null target in the entry keeps the current target.
        FollowParams param = followParams.FirstOrDefault(p => p.type == newType);
        if (param != null)
        {
            currentParams = param;
            
            if (param.target != null)
            {
                target = param.target;
            }

            currentOffset = param.offset;
            
            // Instant modes snap position and rotation now instead of easing in.
            if (param.isInstant && target != null)
            {
                transform.position = target.transform.position + currentOffset;
                transform.rotation = Quaternion.LookRotation(target.position - transform.position) * Quaternion.Euler(currentParams.angleOffset.x, currentParams.angleOffset.y, currentParams.angleOffset.z);
            }
            
            previousFollowType = currentFollowType;
            currentFollowType = newType;
        }
        else
        {
            Debug.Log("Логика данного FollowType в CameraController.cs не описана");
        }
    }

    /// <summary>
    /// SetFollowType records the previous type on this call too, so calling this twice toggles
    /// between the last two modes.
    /// </summary>
    public void SetPreviousFollowType()
    {
        SetFollowType(previousFollowType);
    }
}
