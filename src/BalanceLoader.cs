/*
 * Holds game balance values read from three cloud sheets in static fields, so any script can read
 * them without a reference. Awake subscribes to GBNHZinit's load notice. OnDataLoaded then reads
 * the "options", "game" and "shop" sheets, marks the data loaded and raises OnBalanceLoaded. Until
 * that happens the getters return null.
 */
using System;
using UnityEngine;

public class BalanceLoader : MonoBehaviour
{
    [Serializable]
    public class OptionBalance
    {
        public int amazon;
    }
    
    [Serializable]
    public class GameBalance
    {
        public float throwPowerMultiplier;
        public float brushPowerMultiplier;
    }
    
    [Serializable]
    public class ShopCost
    {
        public int brush;
        public int stone;
    }
    
    private static OptionBalance optionBalance;
    private static GameBalance gameBalance;
    private static ShopCost[] costs;
    
    public static Action OnBalanceLoaded;

    private static bool isLoaded = false;

    /// <summary>
    /// A listener added after loading runs at once and is not stored. Listeners added earlier stay
    /// on the event after it fires.
    /// </summary>
    public static void AddOnBalanceLoadedListener(Action a)
    {
        if (isLoaded)
        {
            a();
        }
        else
        {
            OnBalanceLoaded += a;
        }
    }
    
    public static void RemoveOnBalanceLoadedListener(Action a)
    {
        OnBalanceLoaded -= a;
    }

    private void Awake()
    {
        GBNHZinit.AddOnLoadListener(OnDataLoaded);
    }

    private void OnDestroy()
    {
        GBNHZinit.RemoveOnLoadListener(OnDataLoaded);
    }

    private void OnDataLoaded(bool b)
    {
        var options = LANRIDORCloud.ReadSheet<OptionBalance>(GBNHZinit.CloudBalanceId, "options");
        // An empty sheet leaves the previously held value in place.
        if (options.Length > 0)
        {
            optionBalance = options[0];
        }
        
        var game = LANRIDORCloud.ReadSheet<GameBalance>(GBNHZinit.CloudBalanceId, "game");
        if (game.Length > 0)
        {
            gameBalance = game[0];
        }
        
        var shop = LANRIDORCloud.ReadSheet<ShopCost>(GBNHZinit.CloudBalanceId, "shop");
        if (shop.Length > 0)
        {
            costs = shop;
        }

        isLoaded = true;
        OnBalanceLoaded?.Invoke();
    }

    public static OptionBalance GetOptions()
    {
        return optionBalance;
    }

    public static GameBalance GetGameBalance()
    {
        return gameBalance;
    }
    
    public static ShopCost GetCost(int id)
    {
        // Only ids 1 through costs.Length - 1 yield an entry. With four rows, ids 1 to 3 work, and
        // 0, 4 or negatives give null.
        if (costs != null && id > 0 && id < costs.Length)
        {
            return costs[id];
        }

        return null;
    }
    
}
