/*
 * Base panel component with virtual button helpers. They open or close an Animator through its
 * "IsOpen" bool and load a scene by build index, either directly or asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelBehaviour : ControllerSingleton<PanelBehaviour>
{
    protected virtual void Btn_Open(Animator ani)
    {
        ani.SetBool("IsOpen", true);
    }

    protected virtual void Btn_Close(Animator ani)
    {
        ani.SetBool("IsOpen", false);
    }

    protected virtual void Btn_LoadLevel(int sceneID)
    {
        SceneManager.LoadScene(sceneID);
    }

    protected virtual void Btn_LoadLevelAsync(int sceneID)
    {
        SceneManager.LoadSceneAsync(sceneID);
    }
}
