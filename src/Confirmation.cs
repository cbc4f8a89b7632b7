/*
 * Shows or hides confirm_screen by button or by Escape, with open_esc and close_esc acting as
 * switches only when equal to 1. Escape does nothing during an upgrade, and opening is refused
 * while the chat is open. The else-if keeps one Escape press from both closing and reopening the
 * panel.
 */
using UnityEngine;


public class Confirmation : MonoBehaviour
{
    public GameObject confirm_screen;
    public float open_esc;
    public float close_esc;

    public void Toggle_confirm()
    {
        if(confirm_screen.activeSelf)
        {
            confirm_screen.SetActive(false);
        }
        else if(!confirm_screen.activeSelf && Chat.is_active == 0)
        {
            confirm_screen.SetActive(true);
        }
    }
    void Update()
    {
        if(close_esc == 1 && Input.GetKeyDown(KeyCode.Escape) && confirm_screen.activeSelf && !Movement.IsUpgrading)
        {
            confirm_screen.SetActive(false);
        }
        else if(open_esc == 1 && Input.GetKeyDown(KeyCode.Escape) && !confirm_screen.activeSelf && Chat.is_active == 0 && !Movement.IsUpgrading)
        {
            confirm_screen.SetActive(true);
        }
    }
}
