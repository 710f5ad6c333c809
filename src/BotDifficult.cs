/*
 * Data asset for one bot skill level. It holds a randomly mirrored angle range, a three-way random
 * choice among low, middle and high throw power, and the sideways push used when brushing.
 */
using System;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class BotDifficult : ScriptableObject
{
    public float minAngle;
    public float maxAngle;
    public float lowPowerThrowChance;
    public float middlePowerThrowChance;
    public float highPowerThrowChance;

    public float lowPower = 3f;
    public float middlePower = 5f;
    public float highPower = 10f;
    
    public float brushXPower = .5f;

    public float GetThrowAngle()
    {
        float actualMinAngle, actualMaxAngle;
        
        // Either sign is chosen with equal odds, so 10 and 30 yield an angle from 10 to 30 or from
        // -30 to -10.
        bool mirrored = UnityEngine.Random.Range(0, 2) == 1;

        if (mirrored)
        {
            actualMinAngle = Mathf.Min(-minAngle, -maxAngle);
            actualMaxAngle = Mathf.Max(-minAngle, -maxAngle);
        }
        else
        {
            actualMinAngle = Mathf.Min(minAngle, maxAngle);
            actualMaxAngle = Mathf.Max(minAngle, maxAngle);
        }

        return UnityEngine.Random.Range(actualMinAngle, actualMaxAngle);
    }

    public float GetThrowPower()
    {
        int powerChance = UnityEngine.Random.Range(0, 100);

        // powerChance runs from 0 to 99 and the thresholds are cumulative. With 30 and 40, values
        // 0 to 30 give low, 31 to 70 middle and 71 to 99 high.
        if (powerChance > lowPowerThrowChance)
        {
            if (powerChance > lowPowerThrowChance + middlePowerThrowChance)
            {
                Debug.Log("Bot High power throw");
                return highPower;
            }
            else
            {
                Debug.Log("Bot Middle power throw");
                return middlePower;
            }
        }
        else
        {
            Debug.Log("Bot Low power throw");
            return lowPower;
        }
    }
}
