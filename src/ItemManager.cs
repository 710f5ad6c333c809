/*
 * Hands out the stone and brushes prefabs by index and picks a random valid index, from 0 to
 * Length - 1. Instance caches the first live ItemManager it finds and searches again whenever the
 * cached one is null or destroyed.
 */
using UnityEngine;

/// <summary>
/// Holds the stone and brushes prefabs that players pick by id.
/// </summary>
public class ItemManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] stones;
    [SerializeField]
    private GameObject[] brushes;

    private static ItemManager instance;

    public static ItemManager Instance
    {
        get { return instance != null ? instance : instance = FindObjectOfType<ItemManager>(); }
    }

    public GameObject GetStone(int id)
    {
        return stones[id];
    }

    public GameObject GetBrush(int id)
    {
        return brushes[id];
    }

    public int GetRandomStoneId()
    {
        return Random.Range(0, stones.Length);
    }

    public int GetRandomBrushesId()
    {
        return Random.Range(0, brushes.Length);
    }
}
