using UnityEngine;
using UnityEngine.Events;

namespace Assets.scripts.Games
{
    /// <summary>
    /// Hands the wheel's events on to the game screen; the scene wires each UnityEvent.
    /// </summary>
    public class GameEventHandler : MonoBehaviour
    {
        public UnityEvent OnPreSpinCompleted = new UnityEvent();
        public UnityEvent OnNoResultFoundError = new UnityEvent();
        public UnityEvent OnResultSpinCompleted = new UnityEvent();

        public void Event_OnPreSpinCompleted()
        {
            OnPreSpinCompleted.Invoke();
        }

        public void Event_OnNoResultFoundError()
        {
            OnNoResultFoundError.Invoke();
        }

        public void Event_OnResultSpinCompleted()
        {
            OnResultSpinCompleted.Invoke();
        }
    }
}
