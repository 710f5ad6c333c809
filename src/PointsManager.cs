using UnityEngine;

/// <summary>
/// The sheet's points, set in the scene.
/// </summary>
public class PointsManager : MonoBehaviour
{
    public Transform turnZonePoint;
    public Transform homeZonePoint;
    public Transform brushEndPoint;

    private static PointsManager instance;

    public static PointsManager Instance
    {
        get { return instance != null ? instance : instance = FindObjectOfType<PointsManager>(); }
    }
}
