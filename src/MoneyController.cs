/*
 * Adds to the money saved under the money key; a key that was never set reads as 0, so a first
 * AddMoney(1000) stores 1000.
 */
using UnityEngine;

/// <summary>
/// The player's money, kept in PlayerPrefs.
/// </summary>
public class MoneyController : MonoBehaviour
{
    public const string MoneyKey = "money";

    private static MoneyController instance;

    public static MoneyController Instance
    {
        get { return instance != null ? instance : instance = FindObjectOfType<MoneyController>(); }
    }

    public void AddMoney(int amount)
    {
        PlayerPrefs.SetInt(MoneyKey, PlayerPrefs.GetInt(MoneyKey) + amount);
    }
}
