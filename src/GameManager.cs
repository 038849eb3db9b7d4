/*
 * Holds both players; Awake publishes the last-woken instance statically.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public PlayerController Player1;
    public PlayerController Player2;

    void Awake()
    {
        instance = this;
    }
}
