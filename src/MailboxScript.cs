/*
 * Shows or hides the excla object through two parameterless private methods.
 */
using UnityEngine;

public class MailboxScript : MonoBehaviour
{
    public GameObject excla;

    private void EnableExcla()
    {
        excla.SetActive(true);
    }

    private void DisableExcla()
    {
        excla.SetActive(false);
    }
}
