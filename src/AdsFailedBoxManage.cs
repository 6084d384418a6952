/*
 * Closes the ad-failure box by clearing its Animator's IsOpen flag and turning off its raycast
 * blocking.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsFailedBoxManage : MonoBehaviour {
    public void LoadAdsVideoFaild_OK()
    {
        gameObject.GetComponent<Animator>().SetBool("IsOpen", false);
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
}
