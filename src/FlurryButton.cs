/*
 * Sends a named event through LANRIDORFlurry when a UI button is clicked. The serialized
 * flurryEvent picks the action, and the serialized window picks the suffix in the event name: MM
 * for menu, WW for win, LW for lose and PW for pause. Three events send one fixed string whatever
 * the window. The rest go through a helper per event, some of whose window cases only log a
 * message and send nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FlurryButton : MonoBehaviour
    {
        /// <summary>
        /// Unity stores enum fields by numeric value, so inserting or reordering members changes
        /// which event existing buttons send. A new member also needs a case in OnButtonClick, or
        /// it throws.
        /// </summary>
        public enum FlurryEvents
        {
            TapPlayGame,
            Youtube,
            Crosspromo,
            RateUs,
            MoreGames,
            RestartGame,
            TapMainMenu,
            TapResumePW,
            TapRewardFreeMoneyShop,
            TapRewardNoMoneyShop
        }
        /// <summary>
        /// The same numeric storage applies here. A new window also needs a case in every helper,
        /// since each throws on unlisted values.
        /// </summary>
        public enum Window
        {
            menu,
            win,
            lose,
            pause
        }

        private Button button;
        [SerializeField]
        private FlurryEvents flurryEvent;
        [SerializeField] 
        private Window window;

        /// <summary>
        /// Only a Button on this same object is hooked. Without one, clicks are not tracked unless
        /// the public OnButtonClick is wired elsewhere.
        /// </summary>
        private void Awake()
        {
            button = GetComponent<Button>();
            if (button != null)
            {
                // Logged as a warning for every hooked button at startup, naming the object and
                // its event.
                Debug.LogWarning("Я фларри евент и я живу на " +  gameObject.name + " и вызываю евент " + flurryEvent);
                button.onClick.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// Treats build index 0 as the menu, so reordering scenes in the build settings changes its
        /// answer.
        /// </summary>
        public bool IsMenuScene()
        {
            return SceneManager.GetActiveScene().buildIndex == 0;
        }

        /// <summary>
        /// Removes the listener added in Awake; the null check covers the case where none was
        /// added.
        /// </summary>
        private void OnDestroy()
        {
            if (button != null)
            {
                button.onClick.RemoveListener(OnButtonClick);
            }
        }

        public void OnButtonClick()
        {
            // Logs the event and window in bold green using Unity rich text before dispatching.
            Debug.Log("<color=green><b>Flurry Button Click:</b> " + flurryEvent + "/" + window + "</color>");
            // The default case is reached only for values outside the declared members, such as a
            // cast integer.
            switch (flurryEvent)
            {
                case FlurryEvents.TapPlayGame:
                    PlayGame();
                    break;
                case FlurryEvents.Youtube:
                    Youtube();
                    break;
                case FlurryEvents.Crosspromo:
                    Crosspromo();
                    break;
                case FlurryEvents.RateUs:
                    RateUs();
                    break;
                case FlurryEvents.MoreGames:
                    MoreGames();
                    break;
                case FlurryEvents.RestartGame:
                    RestartGame();
                    break;
                case FlurryEvents.TapMainMenu:
                    TapMainMenu();
                    break;
                case FlurryEvents.TapResumePW:
                    // The next three events do not depend on window and send the same string from
                    // any screen.
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Resume PW");
                    break;
                case FlurryEvents.TapRewardFreeMoneyShop:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Reward FreeMoney Shop");
                    break;
                case FlurryEvents.TapRewardNoMoneyShop:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Reward NoMoney Shop");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void PlayGame()
        {
            // Sends the same string for every window, unlike the other helpers.
            LANRIDORFlurry.Instance.pSetEventStr("Tap Play Game MM");
        }

        private void Youtube()
        {
            // Only menu and pause send an event; win and lose just log.
            switch (window)
            {
                case Window.menu:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap YouTube MM");
                    break;
                case Window.win:
                    Debug.Log("Такая логика не прописана");
                    break;
                case Window.lose:
                    Debug.Log("Такая логика не прописана");
                    break;
                case Window.pause:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap YouTube PW");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void Crosspromo()
        {
            // Same split as Youtube: menu and pause send, while win and lose only log.
            switch (window)
            {
                case Window.menu:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Crosspromo MM");
                    break;
                case Window.win:
                    Debug.Log("Такая логика не прописана");
                    break;
                case Window.lose:
                    Debug.Log("Такая логика не прописана");
                    break;
                case Window.pause:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Crosspromo PW");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void RateUs()
        {
            // Every window sends here, each with its own suffix.
            switch (window)
            {
                case Window.menu:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Rate Game MM");
                    break;
                case Window.win:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Rate Game WW");
                    break;
                case Window.lose:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Rate Game LW");
                    break;
                case Window.pause:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Rate Game PW");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void MoreGames()
        {
            // Like RateUs, all four windows map to an event.
            switch (window)
            {
                case Window.menu:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap More Games MM");
                    break;
                case Window.win:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap More Games WW");
                    break;
                case Window.lose:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap More Games LW");
                    break;
                case Window.pause:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap More Games PW");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void RestartGame()
        {
            // The menu has no restart event and only logs; the other three windows send.
            switch (window)
            {
                case Window.menu:
                    Debug.Log("Такая логика не прописана");
                    break;
                case Window.win:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Restart WW");
                    break;
                case Window.lose:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Restart LW");
                    break;
                case Window.pause:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Restart PW");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void TapMainMenu()
        {
            // As with RestartGame, the menu case only logs.
            switch (window)
            {
                case Window.menu:
                    Debug.Log("Такая логика не прописана");
                    break;
                case Window.win:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu WW");
                    break;
                case Window.lose:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu LW");
                    break;
                case Window.pause:
                    LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu PW");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
