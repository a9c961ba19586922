/*
 * Runs the start page. On start it initializes ZPlayerPrefs, and a play click or closing the
 * update notice shows a wait popup and moves to the terms scene. System errors either quit the
 * app, switch to the updater scene or just close the error box. ErrorMsgBox and PopupDialog must
 * be set, since the click and error paths call them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Assets.scripts.Utility;
using Assets.UniStorm.Boomlagoon.JSON;
public class startpageScript : MonoBehaviour
{
    #region Variables    

    [SerializeField]
    public ErrorMessageBox ErrorMsgBox;
    [SerializeField]
    public popupScript PopupDialog;
   
    #endregion
    #region UnityFunctions
    private void Start()
    {
        ZPlayerPrefs.Initialize(Static.Static_SettingsVariable.ZPlayerPrefsPass, Static.Static_SettingsVariable.ZPlayerPrefsSalt);
    }
    #endregion
    #region ButtonEvents
    public void PlayButtonClick()
    {
        LoadNextScene();
    }

    private void LoadNextScene()
    {
        PopupDialog.ShowPopup(Static.Static_FixedVariable.Message_PleaseWait, ErrorSeverity.Success);
        SceneManager.LoadScene(Static.Static_FixedVariable.SceneTerms_Condition);
    }
    public void BtnClick_OnCloseUpdate()
    {
        // LoadScene takes effect on the next frame, so CloseError still runs on this scene's box
        // after the load is requested.
        LoadNextScene();
        ErrorMsgBox.CloseError();
    }
    #endregion

    #region OnServerRequestHandlers

   
    #endregion
    #region System Event
    /// <summary>
    /// Ethernet, Server, Danger and Bug quit the app and then fall through to CloseError below.
    /// Update closes the box, opens the updater scene and returns early so CloseError is not called
    /// twice. Any other category only closes the box.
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
            case ErrorCategory.Update:
                ErrorMsgBox.CloseError();
                UpdateApplication();
                return;
        }

        ErrorMsgBox.CloseError();
    }
    #endregion
    #region System Function
    private void UpdateApplication()
    {
        SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_Updater);
    }
    private void ExitApplication()
    {
        UnityEngine.Application.Quit();
    }
    #endregion
}
