using UnityEngine;

namespace Assets.scripts.Utility
{
    public enum ErrorSeverity
    {
        Success,
        Warning,
        Danger
    }

    public enum ErrorCategory
    {
        Ethernet,
        Server,
        Danger,
        Bug,
        Update
    }

    /// <summary>
    /// The system error box of a screen; the screen's OnSystemError_Handler closes it.
    /// </summary>
    public class ErrorMessageBox : MonoBehaviour
    {
        public void CloseError()
        {
            gameObject.SetActive(false);
        }
    }
}
