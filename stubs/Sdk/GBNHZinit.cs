// Stand-in for the publisher SDK's start: as a component in the scene it reports once, when it
// starts, that the SDK's data is loaded.
using System;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    private static Action<bool> onLoad;

    /// <summary>The balance spreadsheet's id: the setting CLOUD_BALANCE_ID, by default "balance".</summary>
    public static string CloudBalanceId
    {
        get { return Environment.GetEnvironmentVariable("CLOUD_BALANCE_ID") ?? "balance"; }
    }

    public static void AddOnLoadListener(Action<bool> listener)
    {
        onLoad += listener;
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        onLoad -= listener;
    }

    private void Start()
    {
        onLoad?.Invoke(true);
    }
}
