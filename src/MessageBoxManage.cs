/*
 * Button handlers for a message box: load a scene by index, close the box, hide the PanelBehaviour
 * object and open the scoreboard, or close the box and open the guide panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MessageBoxManage : MonoBehaviour
{
    public void Btn_LoadScene(int sceneID)
    {
        SceneManager.LoadScene(sceneID);
    }

    public void Btn_CloseBox()
    {
        gameObject.GetComponent<Animator>().SetBool("IsOpen", false);
    }

    public void Btn_OpenScorePanel()
    {
        ControllerSingleton<PanelBehaviour>.Instance.gameObject.SetActive(false);

        ControllerSingleton<ScoreboardPanelManage>.Instance.Event_OpenScrose();
        UIGlobal.mScorePanel.SetBool("IsOpen", true);
        // Turning raycast blocking on lets the opened score panel take clicks.
        UIGlobal.mScorePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void Btn_OpenGuidesPanel()
    {
        Btn_CloseBox();
        ControllerSingleton<GuidePanelManage>.Instance.gameObject.GetComponent<Animator>().SetBool("IsOpen", true);
    }
}
