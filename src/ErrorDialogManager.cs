using UnityEngine;
using QuadeNo;

/// <summary>
/// Shows a server error code as a dialog: the code's StringId from the errors table
/// (ConfigInstance.GetErrorByserialNumber) is the dialog's text; an unknown code shows the code.
/// </summary>
public class ErrorDialogManager
{
    private const string ERROR_TITLE = "static.errorTitle";

    private static ErrorDialogManager instance = null;

    public static ErrorDialogManager Instance()
    {
        if (instance == null)
        {
            instance = new ErrorDialogManager();
        }
        return instance;
    }

    public void ShowErrorDialog(uint errorCode, ModuleDialogManager.OnClickOKDelegate okDelegate = null)
    {
        ErrorsInfo info = ConfigInstance.Instance().GetErrorByserialNumber(errorCode);
        string content = info != null ? info.informationText : string.Empty + errorCode;
        Debug.Log("Error dialog, code: " + errorCode + ", text: " + content);
        // Over an open dialog (a shop's buy dialog, say) the error goes on the second layer.
        if (ModuleDialogManager.Instance().NowDialog != null && SecondModuleDialogManager.Instance() != null)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog(ERROR_TITLE, content, ENModuleDialogType.ModuleDlg_OK,
                okDelegate == null ? null : new SecondModuleDialogManager.OnClickOKDelegate(okDelegate), null);
            return;
        }
        ModuleDialogManager.Instance().ShowModuleDialog(ERROR_TITLE, content, ENModuleDialogType.ModuleDlg_OK, okDelegate, null);
    }
}
