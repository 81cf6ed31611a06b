/*
 * Tracks five fruit counts, shows them in a fruit window, grants random batches of fruit, and lets
 * a stack of 100 of one fruit be traded for 10 stones. Start finds every UI object by its scene
 * path and loads the saved counts, so the static fields and methods rely on Start having run
 * first. GiftFruits draws new amounts scaled by a multiplier chosen from UIHome.FoodC_Id, adds
 * them to the totals, saves them and slides the windows into view. Each buy handler saves both the
 * fruit count and UIFunctions.Stone. Update re-checks the buy buttons every frame.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;

public class UIFruits : MonoBehaviour
{
    public static GameObject Fruits;                                      // 水果窗口
    /// <summary>
    /// Running totals, kept in step with the "Fruit_A" to "Fruit_E" save keys by every method that
    /// changes them.
    /// </summary>
    public static int Fruit_A, Fruit_B, Fruit_C, Fruit_D, Fruit_E;        // 水果数量
    public static Text FruitNum_A, FruitNum_B, FruitNum_C, FruitNum_D, FruitNum_E;

    public static GameObject NewFruits;                                   // 新水果窗口
    /// <summary>
    /// Amounts from the latest GiftFruits call, kept only for display in the new-fruit window.
    /// </summary>
    public static int NewFruit_A, NewFruit_B, NewFruit_C, NewFruit_D, NewFruit_E;   // 新水果数量
    public static Text NewFruitNum_A, NewFruitNum_B, NewFruitNum_C, NewFruitNum_D, NewFruitNum_E;

    /// <summary>
    /// Each button is enabled by IfAbleFruitBuyStone according to its own fruit's count.
    /// </summary>
    private Button Fruit_ABuyStone, Fruit_BBuyStone, Fruit_CBuyStone, Fruit_DBuyStone, Fruit_EBuyStone;   //可购买石头

    /// <summary>
    /// Multiplier of 1, 2 or 3 for gifted fruit; if FoodC_Id matches none of the handled ids, the
    /// previous value is kept.
    /// </summary>
    public static byte TravelLength;                                      // 水果旅行时间

    // 水果数量大于100后才可以购买石头
    void IfAbleFruitBuyStone()
    {
        // A count of exactly 100 already enables the button, which keeps the 100 subtracted by a
        // purchase from taking the count below zero.
        if (Fruit_A >= 100)
             Fruit_ABuyStone.interactable = true;
        else Fruit_ABuyStone.interactable = false;

        if (Fruit_B >= 100)
             Fruit_BBuyStone.interactable = true;
        else Fruit_BBuyStone.interactable = false;

        if (Fruit_C >= 100)
             Fruit_CBuyStone.interactable = true;
        else Fruit_CBuyStone.interactable = false;

        if (Fruit_D >= 100)
             Fruit_DBuyStone.interactable = true;
        else Fruit_DBuyStone.interactable = false;

        if (Fruit_E >= 100)
             Fruit_EBuyStone.interactable = true;
        else Fruit_EBuyStone.interactable = false;
    }

    // 关闭新水果窗口和水果窗口，小蛋回到原位
    public void NewFruitsOutside()
    {
        // Windows are hidden by moving them to BagOutside rather than deactivating them, and the
        // rug and Eggy objects go back to their home positions.
        NewFruits.transform.localPosition = UIHome.BagOutside;
        Fruits.transform.localPosition    = UIHome.BagOutside;
        UIFunctions.Rugs.transform.localPosition = UIFunctions.RugsInside;
        UIFunctions.Eggy.transform.localPosition = UIFunctions.EggyInside;
    }

    // 在首页水果窗口里的按键功能
    public void FruitsInside()      //  水果窗口
    {
        // The rug and Eggy are moved away so the fruit window can take their place.
        UIFunctions.Rugs.transform.localPosition = UIFunctions.RugsOutside;
        UIFunctions.Eggy.transform.localPosition = UIFunctions.EggyOutside;
        Fruits.transform.localPosition   = UIHome.BagInside;
    }

    // 在首页水果窗口外的按键功能
    public void FruitsOutside()     // 水果窗口回到外的万毯，小蛋位置
    {
        Fruits.transform.localPosition = UIHome.BagOutside;
        UIFunctions.Rugs.transform.localPosition = UIFunctions.RugsInside;
        UIFunctions.Eggy.transform.localPosition = UIFunctions.EggyInside;
    }

    // 水果窗口的水果数量
    public static void FruitsUIText()
    {
        FruitNum_A.text = Fruit_A.ToString();
        FruitNum_B.text = Fruit_B.ToString();
        FruitNum_C.text = Fruit_C.ToString();
        FruitNum_D.text = Fruit_D.ToString();
        FruitNum_E.text = Fruit_E.ToString();
    }

    // 领取水果
    public static void GiftFruits()
    {
        // C0, C1 and C2 give multipliers 1, 2 and 3.
        if (UIHome.FoodC_Id == "C0") TravelLength = 1;
        else if (UIHome.FoodC_Id == "C1") TravelLength = 2;
        else if (UIHome.FoodC_Id == "C2") TravelLength = 3;

        // Unity's integer Random.Range excludes its upper bound, so each draw is 5 to 19 before
        // scaling; with FoodC_Id "C1" and a draw of 7, the gift is 7 × 2 = 14.
        NewFruit_A = Random.Range(5, 20) * TravelLength;
        NewFruit_B = Random.Range(5, 20) * TravelLength;
        NewFruit_C = Random.Range(5, 20) * TravelLength;
        NewFruit_D = Random.Range(5, 20) * TravelLength;
        NewFruit_E = Random.Range(5, 20) * TravelLength;

        NewFruitNum_A.text = NewFruit_A.ToString();
        NewFruitNum_B.text = NewFruit_B.ToString();
        NewFruitNum_C.text = NewFruit_C.ToString();
        NewFruitNum_D.text = NewFruit_D.ToString();
        NewFruitNum_E.text = NewFruit_E.ToString();

        // The new amounts are added to the totals only after the new-fruit texts show them.
        Fruit_A += NewFruit_A;
        Fruit_B += NewFruit_B;
        Fruit_C += NewFruit_C;
        Fruit_D += NewFruit_D;
        Fruit_E += NewFruit_E;

        // Saving right after adding keeps the stored totals equal to the ones shown.
        SaveGame.Save<int>("Fruit_A", Fruit_A);
        SaveGame.Save<int>("Fruit_B", Fruit_B);
        SaveGame.Save<int>("Fruit_C", Fruit_C);
        SaveGame.Save<int>("Fruit_D", Fruit_D);
        SaveGame.Save<int>("Fruit_E", Fruit_E);

        // Opens the fruit window and the new-fruit window together so the player sees both the
        // gift and the updated totals.
        FruitsUIText();
        UIFunctions.Rugs.transform.localPosition = UIFunctions.RugsOutside;   // 万毯
        UIFunctions.Eggy.transform.localPosition = UIFunctions.EggyOutside;   // 小蛋
        Fruits.transform.localPosition    = UIHome.BagInside;  // 水果窗口
        NewFruits.transform.localPosition = UIHome.BagInside;  // 新水果窗口
    }

    // 购买按键 Fruit_A
    public void ClickFruit_ABuyStone()
    {
        // One purchase always costs 100 of this fruit and gives 10 stones; for example, 130 fruit
        // leaves 30 and the button turns off on the next frame.
        Fruit_A -= 100;
        SaveGame.Save<int>("Fruit_A", Fruit_A);
        FruitNum_A.text = Fruit_A.ToString();
        // Stone is saved as ulong, and StoneUIFormula refreshes its display in the same click.
        UIFunctions.Stone += 10;
        SaveGame.Save<ulong>("Stone", UIFunctions.Stone);
        UIFunctions.StoneUIFormula();
    }

    // 购买按键 Fruit_B
    public void ClickFruit_BBuyStone()
    {
        Fruit_B -= 100;
        SaveGame.Save<int>("Fruit_B", Fruit_B);
        FruitNum_B.text = Fruit_B.ToString();
        UIFunctions.Stone += 10;
        SaveGame.Save<ulong>("Stone", UIFunctions.Stone);
        UIFunctions.StoneUIFormula();
    }

    // 购买按键 Fruit_C
    public void ClickFruit_CBuyStone()
    {
        Fruit_C -= 100;
        SaveGame.Save<int>("Fruit_C", Fruit_C);
        FruitNum_C.text = Fruit_C.ToString();
        UIFunctions.Stone += 10;
        SaveGame.Save<ulong>("Stone", UIFunctions.Stone);
        UIFunctions.StoneUIFormula();
    }

    // 购买按键 Fruit_D
    public void ClickFruit_DBuyStone()
    {
        Fruit_D -= 100;
        SaveGame.Save<int>("Fruit_D", Fruit_D);
        FruitNum_D.text = Fruit_D.ToString();
        UIFunctions.Stone += 10;
        SaveGame.Save<ulong>("Stone", UIFunctions.Stone);
        UIFunctions.StoneUIFormula();
    }

    // 购买按键 Fruit_E
    public void ClickFruit_EBuyStone()
    {
        Fruit_E -= 100;
        SaveGame.Save<int>("Fruit_E", Fruit_E);
        FruitNum_E.text = Fruit_E.ToString();
        UIFunctions.Stone += 10;
        SaveGame.Save<ulong>("Stone", UIFunctions.Stone);
        UIFunctions.StoneUIFormula();
    }

    // Use this for initialization
    void Start()
    {
        // These paths must match the scene hierarchy; the new-fruit window sits under the fruit
        // window.
        Fruits = GameObject.Find("UI/Fruits");
        FruitNum_A = GameObject.Find("UI/Fruits/Fruit_A/FruitNum").GetComponent<Text>();
        FruitNum_B = GameObject.Find("UI/Fruits/Fruit_B/FruitNum").GetComponent<Text>();
        FruitNum_C = GameObject.Find("UI/Fruits/Fruit_C/FruitNum").GetComponent<Text>();
        FruitNum_D = GameObject.Find("UI/Fruits/Fruit_D/FruitNum").GetComponent<Text>();
        FruitNum_E = GameObject.Find("UI/Fruits/Fruit_E/FruitNum").GetComponent<Text>();

        NewFruits = GameObject.Find("UI/Fruits/NewFruits");
        NewFruitNum_A = GameObject.Find("UI/Fruits/NewFruits/NewFruit_A/Text").GetComponent<Text>();
        NewFruitNum_B = GameObject.Find("UI/Fruits/NewFruits/NewFruit_B/Text").GetComponent<Text>();
        NewFruitNum_C = GameObject.Find("UI/Fruits/NewFruits/NewFruit_C/Text").GetComponent<Text>();
        NewFruitNum_D = GameObject.Find("UI/Fruits/NewFruits/NewFruit_D/Text").GetComponent<Text>();
        NewFruitNum_E = GameObject.Find("UI/Fruits/NewFruits/NewFruit_E/Text").GetComponent<Text>();

        // Private buy buttons, read only by IfAbleFruitBuyStone.
        Fruit_ABuyStone = GameObject.Find("UI/Fruits/Fruit_A/FruitBuyStone").GetComponent<Button>();
        Fruit_BBuyStone = GameObject.Find("UI/Fruits/Fruit_B/FruitBuyStone").GetComponent<Button>();
        Fruit_CBuyStone = GameObject.Find("UI/Fruits/Fruit_C/FruitBuyStone").GetComponent<Button>();
        Fruit_DBuyStone = GameObject.Find("UI/Fruits/Fruit_D/FruitBuyStone").GetComponent<Button>();
        Fruit_EBuyStone = GameObject.Find("UI/Fruits/Fruit_E/FruitBuyStone").GetComponent<Button>();

        // With no save yet, each fruit starts at 80, below the 100 needed to buy, so no button is
        // enabled until a gift arrives.
        Fruit_A = SaveGame.Load<int>("Fruit_A", 80);  // 水果数量 
        Fruit_B = SaveGame.Load<int>("Fruit_B", 80);  // 水果数量 
        Fruit_C = SaveGame.Load<int>("Fruit_C", 80);  // 水果数量 
        Fruit_D = SaveGame.Load<int>("Fruit_D", 80);  // 水果数量 
        Fruit_E = SaveGame.Load<int>("Fruit_E", 80);  // 水果数量 
        FruitsUIText();
    }

    // Update is called once per frame
    void Update()
    {
        // Rechecking every frame keeps the buttons right after any change, whether from a gift or
        // from a purchase.
        IfAbleFruitBuyStone();
    }
}
