using UnityEngine;

/// <summary>
/// Marks a player; the other scripts use only its transform.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
