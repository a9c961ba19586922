/*
 * Runs the terms screen: agreeing shows a wait popup and loads the login scene, and a system error
 * quits the app for Ethernet, Server, Danger or Bug before the error box is closed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.scripts.Utility;
using Static;
public class termsCondotionScript : MonoBehaviour
{
    #region Variables    

    [SerializeField]
    public ErrorMessageBox ErrorMsgBox;
    [SerializeField]
    public popupScript PopupDialog;

    #endregion

    #region ButtonEvents
    public void AgreeButtonClick()
    {
        LoadNextScene();
    }
    private void LoadNextScene()
    {
        // The popup is shown before LoadScene, which only switches scenes on the next frame, so
        // the popup call happens while the change is still pending.
        PopupDialog.ShowPopup(Static_FixedVariable.Message_PleaseWait, ErrorSeverity.Success);
        UnityEngine.SceneManagement.SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
    }
    #endregion
    #region System Event
    /// <summary>
    /// Unlike the start page, there is no Update case, so an update error, like any unlisted
    /// category, only closes the error box.
    /// </summary>
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet:
                ExitApplication();
                break;
            case ErrorCategory.Server:
                ExitApplication();
                break;
            case ErrorCategory.Danger:
                ExitApplication();
                break;
            case ErrorCategory.Bug:
                ExitApplication();
                break;
        }

        ErrorMsgBox.CloseError();
    }
    #endregion
    #region SystemFunction
    private void ExitApplication()
    {
        Application.Quit();
    }
    #endregion

}
