using System;
using UnityEngine;

public class LoadScence : MonoBehaviour
{
    // The time in Unix seconds when the game loads.
    public static long NewTime;

    void Awake()
    {
        NewTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
