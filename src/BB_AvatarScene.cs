/*
 * Makes the back button load level 1 through AvatarPanelManage.Btn_LoadLevel.
 */
using UnityEngine;
public class BB_AvatarScene : BackButtonBase
{
    protected override void BackButton()
    {
        AvatarPanelManage.Instance.Btn_LoadLevel( 1 );
    }
}
