using BayatGames.SaveGameFree;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIFunctions : MonoBehaviour
{
    // The pet and the rugs are hidden by moving them off-screen, as UIHome does with the bag.
    public static GameObject Eggy;
    public static GameObject Rugs;
    public static Vector2 EggyInside = new Vector2(0, 0);
    public static Vector2 EggyOutside = new Vector2(2000, 0);
    public static Vector2 RugsInside = new Vector2(0, 0);
    public static Vector2 RugsOutside = new Vector2(2000, 0);

    public static ulong Stone;
    public static Text StoneText;

    // The current time in Unix seconds.
    public static long OldTime;

    public static void StoneUIFormula()
    {
        StoneText.text = Stone.ToString();
    }

    // Awake runs before any Start, and UIHome.Start may already move the rugs.
    void Awake()
    {
        Eggy = GameObject.Find("BackgroundImg/Eggy");
        Rugs = GameObject.Find("BackgroundImg/Rugs");
        StoneText = GameObject.Find("UI/Stone/StoneText").GetComponent<Text>();
        Stone = SaveGame.Load<ulong>("Stone");
        StoneUIFormula();
        OldTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    // Update is called once per frame
    void Update()
    {
        OldTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
