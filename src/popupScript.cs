using UnityEngine;
using UnityEngine.UI;
using Assets.scripts.Utility;

/// <summary>
/// The message popup that the screens and PrintHandler raise; its text is coloured by severity.
/// </summary>
public class popupScript : MonoBehaviour
{
    [SerializeField]
    Text MessageText;

    public void ShowPopup(string message, ErrorSeverity severity)
    {
        MessageText.text = message;
        switch (severity)
        {
            case ErrorSeverity.Success:
                MessageText.color = Color.green;
                break;
            case ErrorSeverity.Warning:
                MessageText.color = Color.yellow;
                break;
            case ErrorSeverity.Danger:
                MessageText.color = Color.red;
                break;
        }
        gameObject.SetActive(true);
    }
}
