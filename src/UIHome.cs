/*
 * Drives the home screen of a pet game. The screen has a bag panel where the player fills up to
 * three food slots, a confirm step that sends the pet away for a random time, and either spawning
 * the pet at home or showing returned fruits. Start finds the scene objects, loads prefabs and
 * sprites, and restores saved state through SaveGame. It then sets the slot images, works out how
 * many places the pet can appear in, and decides whether the pet is home. Update re-checks every
 * frame which slot buttons may be pressed and refreshes the profit text. Many fields are static so
 * they can be read without an instance, and UnclickConfirm depends on Start having assigned them.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using UnityEngine.Audio;

public class UIHome : MonoBehaviour
{
    //Bag
    GameObject Bag;
    /// <summary>
    /// A panel is shown by placing it at BagInside and hidden by moving it 2000 units along x to
    /// BagOutside. The food panels and the fruit panel reuse these two positions, and nothing is
    /// deactivated.
    /// </summary>
    public static Vector2 BagInside = new Vector2(0, 0);
    public static Vector2 BagOutside = new Vector2(2000, 0);
    /// <summary>
    /// Loaded in Start with a default of 1.0, so CatsProfitTotal starts at 0.
    /// </summary>
    public static double FurnitrueProfit;
    

    public static double CatsProfitTotal;
    public static Text CatsProfitTotalText;
    /// <summary>
    /// This is the three slot ids joined, e.g. "A3" + "B0" + "C2" gives "A3B0C2". The ids "A0",
    /// "B0" and "C0" mean an empty slot.
    /// </summary>
    public static string Foods_Id;

    public static GameObject FoodA;
    public static GameObject FoodB;
    public static GameObject FoodC;

    public static string FoodA_Id;
    public static string FoodB_Id;
    public static string FoodC_Id;


    public static GameObject PackA;
    public static GameObject PackB;
    public static GameObject PackC;

    GameObject BagConfirm;
    public static GameObject BagConfirmed;
    /// <summary>
    /// True once the bag has been confirmed. It locks every slot button in IfAblePack and makes
    /// WhereIsEggy compare the current time with the saved trip times.
    /// </summary>
    public static bool BagPackDone;
    Vector2 BagConfirmedInside = new Vector2(0, -190);
    public static Vector2 BagConfirmedOutside = new Vector2(1000, -190);
    /// <summary>
    /// Absolute times in the same units as UIFunctions.OldTime, saved on confirm and restored in
    /// Start.
    /// </summary>
    long EggyLeaveTime;
    long EggyBackTime;
    public static Image EmptyPack;

    Sprite A1Sprite;
    Sprite A2Sprite;
    Sprite A3Sprite;
    Sprite A4Sprite;
    Sprite A5Sprite;    
    Sprite A6Sprite;
    Sprite A7Sprite;
    Sprite A8Sprite;
    Sprite A9Sprite;
    Sprite B1Sprite;
    Sprite B2Sprite;
    Sprite B3Sprite;
    Sprite C1Sprite;
    Sprite C2Sprite;

    GameObject Eggy;
    GameObject EggySelf;
    GameObject BackedFruits;

    GameObject Cat11Prefab;
    GameObject Cat12Prefab;
    GameObject Cat21Prefab;
    GameObject Cat22Prefab;
    GameObject Cat31Prefab;
    GameObject Cat32Prefab;
    GameObject Cat41Prefab;
    GameObject Cat42Prefab;
    GameObject Cat51Prefab;
    GameObject Cat52Prefab;
    GameObject Cat61Prefab;
    GameObject Cat62Prefab;

    int EggyPlaceNum;
    int EggyStateNum;

    /// <summary>
    /// This is the exclusive upper bound for the place roll in EggyAtHome, set by HowFurNum to a
    /// value from 4 to 7. It stays 0 if none of the listed furniture has a level.
    /// </summary>
    int FurNum;
    uint Fur1Level;
    uint Fur4Level;
    uint Fur5Level;
    uint Fur6Level;


    /// <summary>
    /// Opening the bag moves the pet off screen; HideBag reverses both moves.
    /// </summary>
    public void ShowBag()
    {
        Bag.transform.localPosition = BagInside;
        UIFunctions.Eggy.transform.localPosition = UIFunctions.EggyOutside;
    }

    public void HideBag()
    {
        Bag.transform.localPosition = BagOutside;
        UIFunctions.Eggy.transform.localPosition = UIFunctions.EggyInside;
    }

    /// <summary>
    /// Static so it can run without an instance, but it needs CatsProfitTotalText to have been
    /// found in Start. Format "0" prints no decimals, so a profit of 3.6 gives 2.6 and shows "3".
    /// </summary>
    public static void CatsProfitTotalFormula()
    {
        CatsProfitTotal = FurnitrueProfit - 1;
        CatsProfitTotalText.text = CatsProfitTotal.ToString("0");
    }

    public void ShowFoodA()
    {
        FoodA.transform.localPosition = BagInside;
    }

    public void ShowFoodB()
    {
        FoodB.transform.localPosition = BagInside;
    }

    public void ShowFoodC()
    {
        FoodC.transform.localPosition = BagInside;
    }

    /// <summary>
    /// Hides all three food lists at once, whichever one was open.
    /// </summary>
    public void HideFoods()
    {
        FoodA.transform.localPosition = BagOutside;
        FoodB.transform.localPosition = BagOutside;
        FoodC.transform.localPosition = BagOutside;
    }

    /// <summary>
    /// Confirms the packed bag only while the device reports a carrier or local network connection;
    /// offline, the click does nothing and nothing is saved. On success it locks the bag, shows the
    /// confirmed marker, and stores the combined food id and both trip times.
    /// </summary>
    public void ClickConfirm()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            BagPackDone = true;
            SaveGame.Save("BagPackDone", BagPackDone);
            BagConfirmed.transform.localPosition = BagConfirmedInside;
            SaveGame.Save("BagConfirmedPos", BagConfirmedInside);

            Foods_Id = FoodA_Id + FoodB_Id + FoodC_Id;
            SaveGame.Save<string>("Foods_Id", Foods_Id);

            long EggyRandomTime;
            // Trip length depends only on slot C. Random.Range with ints excludes the maximum, so
            // C1 gives 43200..53999, C2 gives 86400..107999, and no C food gives 25200..28799 seconds,
            // that is 12-15 h, 24-30 h and 7-8 h.
            if (FoodC_Id == "C1")
            {
                EggyRandomTime = UnityEngine.Random.Range(43200, 54000);
            }
            else if (FoodC_Id == "C2")
            {
                EggyRandomTime = UnityEngine.Random.Range(86400, 108000);
            }
            else
            {
                EggyRandomTime = UnityEngine.Random.Range(25200, 28800);
            }

            // The pet leaves 600 seconds after the current OldTime, so it stays at home for a short
            // while after confirming. WhereIsEggy still spawns it before EggyLeaveTime.
            EggyLeaveTime = UIFunctions.OldTime + 600;
            SaveGame.Save("EggyLeaveTime", EggyLeaveTime);

            // The return time counts from OldTime, not from the leave time. The 600-second delay is
            // therefore part of the trip length, not added to it.
            EggyBackTime = UIFunctions.OldTime + EggyRandomTime;
            SaveGame.Save("EggyBackTime", EggyBackTime);

        }

        
    }

    /// <summary>
    /// Shows the saved slot A food on its pack button. Any id outside A1 to A9, including the empty
    /// "A0", falls back to the empty pack sprite, and the B and C versions below follow the same
    /// rule.
    /// </summary>
    private void LoadPackASprite()
    {
        if(FoodA_Id == "A1")
        {
            PackA.GetComponent<Image>().sprite = A1Sprite;
        }
        else if (FoodA_Id == "A2")
        {
            PackA.GetComponent<Image>().sprite = A2Sprite;
        }
        else if (FoodA_Id == "A3")
        {
            PackA.GetComponent<Image>().sprite = A3Sprite;
        }
        else if (FoodA_Id == "A4")
        {
            PackA.GetComponent<Image>().sprite = A4Sprite;
        }
        else if (FoodA_Id == "A5")
        {
            PackA.GetComponent<Image>().sprite = A5Sprite;
        }
        else if (FoodA_Id == "A6")
        {
            PackA.GetComponent<Image>().sprite = A6Sprite;
        }
        else if (FoodA_Id == "A7")
        {
            PackA.GetComponent<Image>().sprite = A7Sprite;
        }
        else if (FoodA_Id == "A8")
        {
            PackA.GetComponent<Image>().sprite = A8Sprite;
        }
        else if (FoodA_Id == "A9")
        {
            PackA.GetComponent<Image>().sprite = A9Sprite;
        }
        else
        {
            PackA.GetComponent<Image>().sprite = EmptyPack.sprite;
        }
    }

    private void LoadPackBSprite()
    {
        if (FoodB_Id == "B1")
        {
            PackB.GetComponent<Image>().sprite = B1Sprite;
        }
        else if (FoodB_Id == "B2")
        {
            PackB.GetComponent<Image>().sprite = B2Sprite;
        }
        else if (FoodB_Id == "B3")
        {
            PackB.GetComponent<Image>().sprite = B3Sprite;
        }
        else
        {
            PackB.GetComponent<Image>().sprite = EmptyPack.sprite;
        }

    }

    private void LoadPackCSprite()
    {
        if (FoodC_Id == "C1")
        {
            PackC.GetComponent<Image>().sprite = C1Sprite;
        }
        else if (FoodC_Id == "C2")
        {
            PackC.GetComponent<Image>().sprite = C2Sprite;
        }
        else
        {
            PackC.GetComponent<Image>().sprite = EmptyPack.sprite;
        }
    }

    /// <summary>
    /// Resets the bag to empty: it unlocks the bag, hides the confirmed marker, blanks all three
    /// pack images and saves the empty ids. Being static, it needs the static objects found in
    /// Start to be set first.
    /// </summary>
    public static void UnclickConfirm()
    {
        BagPackDone = false;
        BagConfirmed.transform.localPosition = BagConfirmedOutside;

        PackA.GetComponent<Image>().sprite = EmptyPack.sprite;
        PackB.GetComponent<Image>().sprite = EmptyPack.sprite;
        PackC.GetComponent<Image>().sprite = EmptyPack.sprite;

        SaveGame.Save("BagPackDone", BagPackDone);
        SaveGame.Save("BagConfirmedPos", BagConfirmedOutside);

        FoodA_Id = "A0";
        FoodB_Id = "B0";
        FoodC_Id = "C0";
        Foods_Id = "A0B0C0";

        SaveGame.Save<string>("FoodA_Id", FoodA_Id);
        SaveGame.Save<string>("FoodB_Id", FoodB_Id);
        SaveGame.Save<string>("FoodC_Id", FoodC_Id);
        SaveGame.Save<string>("Foods_Id", Foods_Id);
    }

    /// <summary>
    /// Runs every frame to set which buttons are active. With slot A empty only PackA can be
    /// pressed, so A must be filled first, and after confirming everything is locked. Otherwise A
    /// is locked, and B and C each stay pressable while still empty; an empty B or C also enables
    /// the confirm button.
    /// </summary>
    private void IfAblePack()
    {
        
        if(FoodA_Id == "A0")
        {
            PackA.GetComponent<Button>().interactable = true;
            PackB.GetComponent<Button>().interactable = false;
            PackC.GetComponent<Button>().interactable = false;
            BagConfirm.GetComponent<Button>().interactable = false;
        }
        else if(BagPackDone == true)
        {
            PackA.GetComponent<Button>().interactable = false;
            PackB.GetComponent<Button>().interactable = false;
            PackC.GetComponent<Button>().interactable = false;
            BagConfirm.GetComponent<Button>().interactable = false;
        }
        else if(FoodA_Id != "A0")
        {
            PackA.GetComponent<Button>().interactable = false;
            if(FoodB_Id == "B0")
            {
                PackB.GetComponent<Button>().interactable = true;
                BagConfirm.GetComponent<Button>().interactable = true;
            }
            else
            {
                PackB.GetComponent<Button>().interactable = false;
            }

            if(FoodC_Id == "C0")
            {
                PackC.GetComponent<Button>().interactable = true;
                BagConfirm.GetComponent<Button>().interactable = true;
            }
            else
            {
                PackC.GetComponent<Button>().interactable = false;
            }
        }

    }

    /// <summary>
    /// Takes the highest listed furniture with a level above 0, checking 6, 5, 4 then 1. Owning
    /// furniture 6 therefore gives 7 places even if the others are at 0. With none of them, FurNum
    /// is left unchanged.
    /// </summary>
    private void HowFurNum()
    {
        if(Fur6Level != 0)
        {
            FurNum = 7;
        }
        else if (Fur5Level != 0)
        {
            FurNum = 6;
        }
        else if (Fur4Level != 0)
        {
            FurNum = 5;
        }
        else if (Fur1Level != 0)
        {
            FurNum = 4;
        }
    }

    /// <summary>
    /// Spawns one pet prefab under Eggy, and EggySelf keeps the latest instance. The place roll
    /// runs from 0 to FurNum - 1, and rolls 0 and 1 both pick the first place. With FurNum 4 the
    /// first place has chance 2/4 and places 2 and 3 have 1/4 each; with FurNum 7, roll 6 reaches
    /// the last branch. If FurNum is 0 the roll is Range(0, 0), which returns 0.
    /// </summary>
    public void EggyAtHome()
    {
        EggyPlaceNum = UnityEngine.Random.Range(0, FurNum);
        if (EggyPlaceNum <= 1)
        {
            // The pose roll gives 0, 1 or 2. Rolls 0 and 1 pick the first prefab of the place and
            // 2 picks the second, a 2/3 to 1/3 split repeated in every branch below.
            EggyStateNum = UnityEngine.Random.Range(0, 3);
            if (EggyStateNum <= 1)
            {
                EggySelf = Instantiate(Cat11Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
            else
            {
                EggySelf = Instantiate(Cat12Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
        }
        else if (EggyPlaceNum == 2)
        {
            EggyStateNum = UnityEngine.Random.Range(0, 3);
            if (EggyStateNum <= 1)
            {
                EggySelf = Instantiate(Cat21Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
            else
            {
                EggySelf = Instantiate(Cat22Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
        }
        else if (EggyPlaceNum == 3)
        {
            EggyStateNum = UnityEngine.Random.Range(0, 3);
            if (EggyStateNum <= 1)
            {
                EggySelf = Instantiate(Cat31Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
            else
            {
                EggySelf = Instantiate(Cat32Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
        }
        else if (EggyPlaceNum == 4)
        {
            EggyStateNum = UnityEngine.Random.Range(0, 3);
            if (EggyStateNum <= 1)
            {
                EggySelf = Instantiate(Cat41Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
            else
            {
                EggySelf = Instantiate(Cat42Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
        }
        else if (EggyPlaceNum == 5)
        {
            EggyStateNum = UnityEngine.Random.Range(0, 3);
            if (EggyStateNum <= 1)
            {
                EggySelf = Instantiate(Cat51Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
            else
            {
                EggySelf = Instantiate(Cat52Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
        }
        else
        {
            EggyStateNum = UnityEngine.Random.Range(0, 3);
            if (EggyStateNum <= 1)
            {
                EggySelf = Instantiate(Cat61Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
            else
            {
                EggySelf = Instantiate(Cat62Prefab);
                EggySelf.transform.SetParent(Eggy.transform, false);
            }
        }
      

    }

    /// <summary>
    /// Used when the trip has ended: it moves the rugs off screen and brings up the fruit panel.
    /// ClickBackedFruits later hides that panel before calling UIFruits.GiftFruits.
    /// </summary>
    private void EggyBacked()
    {
        UIFunctions.Rugs.transform.localPosition = UIFunctions.RugsOutside;
        BackedFruits.transform.localPosition = BagInside;
    }

    public void ClickBackedFruits()
    {
        BackedFruits.transform.localPosition = BagOutside;
        UIFruits.GiftFruits();
    }

    /// <summary>
    /// Decides in Start whether the pet is home; without a confirmed bag it always is. With a
    /// confirmed bag, the pet is home before EggyLeaveTime and home with the fruit panel after
    /// EggyBackTime. From EggyLeaveTime through EggyBackTime inclusive nothing is spawned. This
    /// method does not clear BagPackDone, so a later Start past EggyBackTime takes the return
    /// branch again.
    /// </summary>
    private void WhereIsEggy()
    {
        if (BagPackDone)
        {
            if (LoadScence.NewTime < EggyLeaveTime)
            {
                EggyAtHome();
            }
            else if (LoadScence.NewTime > EggyBackTime)
            {
                EggyAtHome();
                EggyBacked();
            }
        }
        else
        {
            EggyAtHome();
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, so each path must exist and be active when
        // Start runs.
        Bag = GameObject.Find("UI/Bag");

        CatsProfitTotalText = GameObject.Find("BackgroundImg/Level/CatsProfitTotal/CatsProfitTotalText").GetComponent<Text>();

        FoodA = GameObject.Find("UI/Bag/FoodA");
        FoodB = GameObject.Find("UI/Bag/FoodB");
        FoodC = GameObject.Find("UI/Bag/FoodC");

   

        BagConfirm = GameObject.Find("UI/Bag/BagPacks/BagConfirm");
        BagConfirmed = GameObject.Find("UI/Bag/BagPacks/BagConfirmed");

        PackA = GameObject.Find("UI/Bag/BagPacks/PackA");
        PackB = GameObject.Find("UI/Bag/BagPacks/PackB");
        PackC = GameObject.Find("UI/Bag/BagPacks/PackC");
        EmptyPack = GameObject.Find("UI/Bag/EmptyPack").GetComponent<Image>();

        Eggy = GameObject.Find("BackgroundImg/Eggy");
        BackedFruits = GameObject.Find("UI/BackedFruits");

        // A prefab missing at its path loads as null and fails only when EggyAtHome tries to
        // instantiate it.
        Cat11Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat11");
        Cat12Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat12");
        Cat21Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat21");
        Cat22Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat22");
        Cat31Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat31");
        Cat32Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat32");
        Cat41Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat41");
        Cat42Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat42");
        Cat51Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat51");
        Cat52Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat52");
        Cat61Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat61");
        Cat62Prefab = (GameObject)Resources.Load("Prefabs/Eggy/Cat62");

        // The slot sprites are copied from the food list images, so the pack buttons show the same
        // art as the list entries.
        A1Sprite = GameObject.Find("UI/Bag/FoodA/A1").GetComponent<Image>().sprite;
        A2Sprite = GameObject.Find("UI/Bag/FoodA/A2").GetComponent<Image>().sprite;
        A3Sprite = GameObject.Find("UI/Bag/FoodA/A3").GetComponent<Image>().sprite;
        A4Sprite = GameObject.Find("UI/Bag/FoodA/A4").GetComponent<Image>().sprite;
        A5Sprite = GameObject.Find("UI/Bag/FoodA/A5").GetComponent<Image>().sprite;
        A6Sprite = GameObject.Find("UI/Bag/FoodA/A6").GetComponent<Image>().sprite;
        A7Sprite = GameObject.Find("UI/Bag/FoodA/A7").GetComponent<Image>().sprite;
        A8Sprite = GameObject.Find("UI/Bag/FoodA/A8").GetComponent<Image>().sprite;
        A9Sprite = GameObject.Find("UI/Bag/FoodA/A9").GetComponent<Image>().sprite;
        B1Sprite = GameObject.Find("UI/Bag/FoodB/B1").GetComponent<Image>().sprite;
        B2Sprite = GameObject.Find("UI/Bag/FoodB/B2").GetComponent<Image>().sprite;
        B3Sprite = GameObject.Find("UI/Bag/FoodB/B3").GetComponent<Image>().sprite;
        C1Sprite = GameObject.Find("UI/Bag/FoodC/C1").GetComponent<Image>().sprite;
        C2Sprite = GameObject.Find("UI/Bag/FoodC/C2").GetComponent<Image>().sprite;

        // Saved state is restored after all objects are found, because BagConfirmed is moved here
        // and the sprite and pet steps below read these values.
        FurnitrueProfit = SaveGame.Load("FurnitrueProfit", 1.0);
        Foods_Id = SaveGame.Load("Foods_Id", "A0B0C0");
        FoodA_Id = SaveGame.Load("FoodA_Id", "A0");
        FoodB_Id = SaveGame.Load("FoodB_Id", "B0");
        FoodC_Id = SaveGame.Load("FoodC_Id", "C0");
        BagPackDone = SaveGame.Load("BagPackDone", false);
        BagConfirmed.transform.localPosition = SaveGame.Load<Vector2>("BagConfirmedPos", BagConfirmedOutside);

        EggyLeaveTime = SaveGame.Load<long>("EggyLeaveTime", 11L);
        EggyBackTime = SaveGame.Load<long>("EggyBackTime", 11L);

        // No default is passed, so a furniture level never saved loads as the type default 0,
        // which HowFurNum treats as not owned.
        Fur1Level = SaveGame.Load<uint>("Furnitrue01LevelNum");
        Fur4Level = SaveGame.Load<uint>("Furnitrue04LevelNum");
        Fur5Level = SaveGame.Load<uint>("Furnitrue05LevelNum");
        Fur6Level = SaveGame.Load<uint>("Furnitrue06LevelNum");

        // Order matters: the sprites and ids are loaded above, and HowFurNum must set FurNum
        // before WhereIsEggy rolls a place with it.
        LoadPackASprite();
        LoadPackBSprite();
        LoadPackCSprite();
        HowFurNum();
        WhereIsEggy();
    }


    // Update is called once per frame
    void Update()
    {
        // Both calls run each frame so the buttons and profit text follow any change to the food
        // ids, BagPackDone or FurnitrueProfit.
        IfAblePack();
        CatsProfitTotalFormula();
    }
}
