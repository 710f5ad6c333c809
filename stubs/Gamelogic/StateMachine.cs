// Small working replacement of Gamelogic.Extensions.StateMachine, as Control calls it.
using System;
using System.Collections.Generic;

namespace Gamelogic.Extensions
{
    public class StateMachine<TLabel>
    {
        private readonly Dictionary<TLabel, (Action onStart, Action onUpdate, Action onStop)> states =
            new Dictionary<TLabel, (Action onStart, Action onUpdate, Action onStop)>();
        private bool hasState;
        private TLabel currentState;

        /// <summary>Setting it runs the old state's onStop, then the new state's onStart.</summary>
        public TLabel CurrentState
        {
            get { return currentState; }
            set
            {
                if (hasState)
                {
                    states[currentState].onStop?.Invoke();
                }
                hasState = true;
                currentState = value;
                states[value].onStart?.Invoke();
            }
        }

        public void AddState(TLabel label, Action onStart = null, Action onUpdate = null, Action onStop = null)
        {
            states[label] = (onStart, onUpdate, onStop);
        }

        public void Update()
        {
            if (hasState)
            {
                states[currentState].onUpdate?.Invoke();
            }
        }
    }
}
