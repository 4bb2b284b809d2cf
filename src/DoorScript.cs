using UnityEngine;

/// <summary>
/// A door on layer 16, named after the scene it leads to. GameScript opens it as the player goes
/// through and closes it behind him.
/// </summary>
public class DoorScript : MonoBehaviour
{
    public Animation anim;

    void OpenDoor()
    {
        anim.Play("OpenDoor");
    }

    void CloseDoor()
    {
        anim.Play("CloseDoor");
    }
}
