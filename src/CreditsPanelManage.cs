/*
 * Any click on the credits panel fires its "end" trigger. Event_CloseOptionPanel clears the IsOpen
 * flag of the separate options panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CreditsPanelManage : MonoBehaviour, IPointerClickHandler
{
    public Animator _ani_optionPanel;
    private Animator _ani;

    void Start()
    {
        _ani = gameObject.GetComponent<Animator>();
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        _ani.SetTrigger("end");

        print("Close the CreditsPanel.");
    }

    public void Event_CloseOptionPanel()
    {
        _ani_optionPanel.SetBool("IsOpen", false);
    }
}
