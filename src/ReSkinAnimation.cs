using UnityEngine;

/// <summary>
/// Sits on the player's sprite objects. InitGame switches it off and on again after loading, as a
/// fix for the hair not showing; no member of it is used.
/// </summary>
public class ReSkinAnimation : MonoBehaviour
{
}
