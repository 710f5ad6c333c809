// Stand-in for the SDK's debug cheat panel: each Press method stands for a press of its button.
using System;

public static class LANRIDORCheatGUI
{
    public static event Action<int> OnAddMoney;
    public static event Action OnClearPrefs;

    public static void PressAddMoney(int amount)
    {
        OnAddMoney?.Invoke(amount);
    }

    public static void PressClearPrefs()
    {
        OnClearPrefs?.Invoke();
    }
}
