// Stand-in for the SDK's analytics service: it writes each event that it would send to the log.
using UnityEngine;

public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

    public void pSetEventStr(string eventName)
    {
        Debug.Log("Flurry event: " + eventName);
    }
}
