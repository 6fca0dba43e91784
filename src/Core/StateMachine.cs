/*
 * Keeps states by name and switches between them. The old state's Exit runs before the new state's
 * Enter, and Update reaches only the current state.
 */
using System.Collections.Generic;

namespace Assets.Script.Common.StateMachine
{
    public class State
    {
        public const string NAME = "State";

        public virtual void Enter() { }

        public virtual void Exit() { }

        public virtual void Update() { }
    }

    // Named states; one is current at a time.
    public class StateMachine
    {
        private Dictionary<string, State> _states = new Dictionary<string, State>();
        private State _current;

        public void AddState(string name, State state)
        {
            // Adding a name again replaces the stored state without calling Exit on it.
            _states[name] = state;
        }

        public void ChangeState(string name)
        {
            if (_current != null)
            {
                _current.Exit();
            }
            // An unregistered name throws KeyNotFoundException after the previous state's Exit has
            // already run.
            _current = _states[name];
            _current.Enter();
        }

        public void Update()
        {
            if (_current != null)
            {
                _current.Update();
            }
        }
    }
}
