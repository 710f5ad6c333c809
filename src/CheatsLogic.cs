/*
 * Links the cheat GUI's static events to game actions: adding money through MoneyController, or
 * deleting all PlayerPrefs and reloading the Menu scene. OnDestroy unsubscribes so the static
 * events drop this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheatsLogic : MonoBehaviour
{
    private void Awake()
    {
        LANRIDORCheatGUI.OnAddMoney += AddMoney;
        LANRIDORCheatGUI.OnClearPrefs += OnClearPrefs;
    }

    private void OnDestroy()
    {
        LANRIDORCheatGUI.OnAddMoney -= AddMoney;
        LANRIDORCheatGUI.OnClearPrefs -= OnClearPrefs;
    }

    private void AddMoney(int amount)
    {
        MoneyController.Instance.AddMoney(amount);
    }

    private void OnClearPrefs()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Menu");
    }
}
