/*
 * On Android, the Escape key sent by the back button triggers BackButton, which subclasses
 * override; the base version does nothing.
 */
using UnityEngine;

public class BackButtonBase : MonoBehaviour
{
    //返回键，后退
    void Update()
    {
        if( Application.platform == RuntimePlatform.Android )
            if (Input.GetKeyDown( KeyCode.Escape ))
                BackButton();
    }

    protected virtual void BackButton()
    {

    }
}
