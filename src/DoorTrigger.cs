using UnityEngine;

/// <summary>
/// A spot that the player's collider sets off, such as a room's door or the museum stairs. It sends
/// its message to the main camera: GoOutside, LeaveMuseumRoom, or GoUpStairsMuseum and
/// GoDownStairsMuseum with the wing number.
/// </summary>
public class DoorTrigger : MonoBehaviour
{
    public string message;
    // The wing for the stairs; 0 sends the message without one.
    public int wing;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (wing == 0)
        {
            Camera.main.SendMessage(message);
        }
        // The stairs let the player through once: he arrives on the other floor's stairs while
        // GameScript is still goingThroughStairs.
        else if (!Camera.main.GetComponent<GameScript>().goingThroughStairs)
        {
            Camera.main.SendMessage(message, wing);
        }
    }
}
