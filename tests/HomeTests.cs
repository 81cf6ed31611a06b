/*
 * Drives the home scene through Home.Load and Home.Tap, then checks the positions, texts, sprites,
 * button states and saved keys that the scripts leave behind. Each test points SaveGame at a new
 * folder, writes only the keys it needs and builds the scene, so the scripts start from exactly
 * those saves. It then taps buttons or calls UIHome methods and reads the results back through
 * GameObject.Find and SaveGame.Load. Calling Home.Load alone keeps the same folder, which is how
 * the tests check that a change was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HomeTests
{
    const string Confirm = "UI/Bag/BagPacks/BagConfirm";

    // A new save folder, the input keys written first, then the scene that the start builds.
    static void Load(params (string Key, object Value)[] saves)
    {
        // A fresh Guid folder under the temp path holds no keys, so every key that a test does not
        // write loads its default, and nothing carries over from another test.
        SaveGame.SavePath = Path.Combine(Path.GetTempPath(), "eggy-tests", Guid.NewGuid().ToString());
        // The saves are written before Home.Load because the checks right after it already depend
        // on them; UIFunctions, for one, reads Stone in its Awake.
        foreach ((string key, object value) in saves)
        {
            SaveGame.Save(key, value);
        }
        Home.Load();
    }

    static Vector2 Position(string path)
    {
        return GameObject.Find(path).transform.localPosition;
    }

    static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static bool Interactable(string path)
    {
        return GameObject.Find(path).GetComponent<Button>().interactable;
    }

    static string SpriteOf(string pack)
    {
        return GameObject.Find("UI/Bag/BagPacks/" + pack).GetComponent<Image>().sprite.name;
    }

    static List<string> Pets()
    {
        // Returns the names of the pet object's children, which are the clones placed as pets.
        return GameObject.Find("BackgroundImg/Eggy").transform.Children.ConvertAll(t => t.gameObject.name);
    }

    static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    [Fact]
    public void HomeStartShowsChosenFoodsAndPlacesPet()
    {
        // B7 has no image in FoodB, which Home.Load fills only with B1 to B3, and the test expects
        // PackB to keep EmptyPack.
        Load(("FoodA_Id", "A3"), ("FoodB_Id", "B7"), ("FoodC_Id", "C2"));
        Assert.Equal("A3", SpriteOf("PackA"));
        Assert.Equal("EmptyPack", SpriteOf("PackB"));
        Assert.Equal("C2", SpriteOf("PackC"));
        Assert.Single(Pets());
    }

    [Fact]
    public void PetSpotsFollowTheHighestFurniture()
    {
        // Each case pairs saved furniture levels with the pet spots expected. With no saves only
        // spot 1 is allowed, Furnitrue01LevelNum at 1 allows spots 1 to 3, and Furnitrue06LevelNum
        // at 1 allows all six.
        var cases = new (string Spots, (string, object)[] Saves)[]
        {
            ("1", new (string, object)[0]),
            ("123", new (string, object)[] { ("Furnitrue01LevelNum", 1u) }),
            ("1234", new (string, object)[] { ("Furnitrue04LevelNum", 2u) }),
            ("12345", new (string, object)[] { ("Furnitrue01LevelNum", 3u), ("Furnitrue05LevelNum", 1u) }),
            ("123456", new (string, object)[] { ("Furnitrue06LevelNum", 1u) }),
        };
        foreach ((string spots, (string, object)[] saves) in cases)
        {
            Load(saves);
            UIHome home = GameObject.Find("UI").GetComponent<UIHome>();
            // Three hundred placements make it very likely that every allowed spot is drawn at
            // least once.
            for (int i = 0; i < 300; i++)
            {
                home.EggyAtHome();
            }
            SortedSet<char> seen = new SortedSet<char>();
            foreach (string pet in Pets())
            {
                // A pet name is Cat, a spot digit from 1 to 6, a 1 or a 2, then the (Clone) that
                // Instantiate appends. pet[3] is the spot, so Cat42(Clone) adds '4'.
                Assert.Matches("^Cat[1-6][12]\\(Clone\\)$", pet);
                seen.Add(pet[3]);
            }
            // The set is sorted and ignores repeats, so spots drawn as 3, 1, 2, 1 concatenate to
            // "123".
            Assert.Equal(spots, string.Concat(seen));
        }
    }

    [Fact]
    public void PetIsHomeBeforeLeavingAwayOnTheTripAndBackWithTheGift()
    {
        long now = Now();
        // When leave and back are both ahead, the pet is home and the gift button stays
        // off-screen; when only leave has passed, no pet is placed.
        Load(("BagPackDone", true), ("EggyLeaveTime", now + 1000), ("EggyBackTime", now + 2000));
        Assert.Single(Pets());
        Assert.Equal(UIHome.BagOutside, Position("UI/BackedFruits"));

        Load(("BagPackDone", true), ("EggyLeaveTime", now - 1000), ("EggyBackTime", now + 1000));
        Assert.Empty(Pets());

        // When both times have passed, the pet is back, the rugs move off-screen and the gift
        // button shows.
        Load(("BagPackDone", true), ("EggyLeaveTime", now - 2000), ("EggyBackTime", now - 1000));
        Assert.Single(Pets());
        Assert.Equal(UIFunctions.RugsOutside, Position("BackgroundImg/Rugs"));
        Assert.Equal(UIHome.BagInside, Position("UI/BackedFruits"));
    }

    [Fact]
    public void BagOpensAndCloses()
    {
        Load();
        Home.Tap("UI/BagOpen");
        Assert.Equal(UIHome.BagInside, Position("UI/Bag"));
        Assert.Equal(UIFunctions.EggyOutside, Position("BackgroundImg/Eggy"));
        Home.Tap("UI/Bag/BagClose");
        Assert.Equal(UIHome.BagOutside, Position("UI/Bag"));
        Assert.Equal(UIFunctions.EggyInside, Position("BackgroundImg/Eggy"));
    }

    [Fact]
    public void FoodListsShowFromTheirSlotsAndHide()
    {
        Load();
        // With nothing saved, only PackA is expected to open its list; PackB and PackC are tried
        // after A1 is saved for slot A.
        Home.Tap("UI/Bag/BagPacks/PackA");
        Assert.Equal(UIHome.BagInside, Position("UI/Bag/FoodA"));

        Load(("FoodA_Id", "A1"));
        Home.Tap("UI/Bag/BagPacks/PackB");
        Home.Tap("UI/Bag/BagPacks/PackC");
        Assert.Equal(UIHome.BagInside, Position("UI/Bag/FoodB"));
        Assert.Equal(UIHome.BagInside, Position("UI/Bag/FoodC"));
        Home.Tap("UI/Bag/FoodsClose");
        foreach (string list in new[] { "FoodA", "FoodB", "FoodC" })
        {
            Assert.Equal(UIHome.BagOutside, Position("UI/Bag/" + list));
        }
    }

    [Fact]
    public void PackRulesFollowTheSlotsAndTheConfirmedBag()
    {
        // Each expected string holds the letters of the interactable packs, then ! when Confirm is
        // interactable. With only A2 saved, A is off and B, C and Confirm are on, giving "BC!"; a
        // confirmed bag turns all four off.
        var cases = new (string Expected, (string, object)[] Saves)[]
        {
            ("A", new (string, object)[0]),
            ("BC!", new (string, object)[] { ("FoodA_Id", "A2") }),
            ("C!", new (string, object)[] { ("FoodA_Id", "A2"), ("FoodB_Id", "B1") }),
            ("", new (string, object)[] { ("FoodA_Id", "A2"), ("BagPackDone", true) }),
        };
        foreach ((string expected, (string, object)[] saves) in cases)
        {
            Load(saves);
            string enabled = "";
            foreach (string pack in new[] { "A", "B", "C" })
            {
                enabled += Interactable("UI/Bag/BagPacks/Pack" + pack) ? pack : "";
            }
            enabled += Interactable(Confirm) ? "!" : "";
            Assert.Equal(expected, enabled);
        }
    }

    [Fact]
    public void ConfirmSavesThePackedBagAndATripDrawnBySlotC()
    {
        // The test sets online first, since the offline test expects Confirm to change and save
        // nothing.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // For each slot C food, min and max bound the trip length plus 600 seconds.
        foreach ((string foodC, long min, long max) in new[] { ("C0", 25200L, 28799L), ("C1", 43200L, 53999L), ("C2", 86400L, 107999L) })
        {
            Load(("FoodA_Id", "A3"), ("FoodB_Id", "B1"), ("FoodC_Id", foodC));
            long before = Now();
            Home.Tap(Confirm);
            long leave = SaveGame.Load<long>("EggyLeaveTime");
            // The leave time is expected 600 seconds after the tap, between the clock read before
            // the tap plus 600 and the clock read after it plus 600.
            Assert.InRange(leave, before + 600, Now() + 600);
            // For C0, a back time 27000 seconds after leave gives 27600, which lies inside 25200
            // to 28799.
            Assert.InRange(SaveGame.Load<long>("EggyBackTime") - leave + 600, min, max);
            Assert.True(SaveGame.Load<bool>("BagPackDone"));
            Assert.Equal("A3B1" + foodC, SaveGame.Load<string>("Foods_Id"));
            Assert.False(Interactable(Confirm));

            // Home.Load, unlike the test's Load, keeps the same save folder, so the rebuilt scene
            // reads the confirmed bag and places BagConfirmed at (0, -190).
            Home.Load();
            Assert.Equal(new Vector2(0, -190), Position("UI/Bag/BagPacks/BagConfirmed"));
        }
    }

    [Fact]
    public void ConfirmOfflineChangesAndSavesNothing()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Load(("FoodA_Id", "A3"));
        Home.Tap(Confirm);
        Assert.Equal(UIHome.BagConfirmedOutside, Position("UI/Bag/BagPacks/BagConfirmed"));
        Assert.True(Interactable(Confirm));
        // The only file in the folder is the FoodA_Id file that the test's Load wrote.
        Assert.Single(Directory.GetFiles(SaveGame.SavePath));
    }

    [Fact]
    public void UnclickConfirmResetsAndSavesTheBag()
    {
        // The Vector2 round-trips through JSON because SaveGame's options include fields, and x
        // and y are fields.
        Load(("FoodA_Id", "A3"), ("FoodB_Id", "B1"), ("FoodC_Id", "C1"), ("BagPackDone", true),
            ("BagConfirmedPos", new Vector2(0, -190)));
        UIHome.UnclickConfirm();
        Assert.Equal(UIHome.BagConfirmedOutside, Position("UI/Bag/BagPacks/BagConfirmed"));
        Assert.Equal("EmptyPack", SpriteOf("PackA"));
        Assert.False(SaveGame.Load<bool>("BagPackDone"));
        Assert.Equal("A0B0C0", SaveGame.Load<string>("Foods_Id"));

        Home.Load();
        Assert.Equal(UIHome.BagConfirmedOutside, Position("UI/Bag/BagPacks/BagConfirmed"));
        Assert.Equal("EmptyPack", SpriteOf("PackC"));
        Assert.True(Interactable("UI/Bag/BagPacks/PackA"));
    }

    [Fact]
    public void ProfitTotalShowsTheProfitLessOne()
    {
        Load(("FurnitrueProfit", 3.4));
        // 3.4 less one is 2.4, and the expected text is 2.
        Assert.Equal("2", TextOf("BackgroundImg/Level/CatsProfitTotal/CatsProfitTotalText"));
    }

    [Fact]
    public void ClaimedGiftAddsFruitByTripLengthAndIsKept()
    {
        long now = Now();
        // The slot C foods C0, C1 and C2 are paired with trip lengths 1, 2 and 3.
        foreach ((string foodC, int length) in new[] { ("C0", 1), ("C1", 2), ("C2", 3) })
        {
            // A trip that ended 1000 seconds ago leaves the gift button on screen to tap.
            Load(("FoodC_Id", foodC), ("BagPackDone", true), ("EggyLeaveTime", now - 2000), ("EggyBackTime", now - 1000));
            Home.Tap("UI/BackedFruits");
            Assert.Equal(UIHome.BagOutside, Position("UI/BackedFruits"));
            Assert.Equal(UIHome.BagInside, Position("UI/Fruits"));
            Assert.Equal(UIHome.BagInside, Position("UI/Fruits/NewFruits"));
            Assert.Equal(UIFunctions.RugsOutside, Position("BackgroundImg/Rugs"));
            Assert.Equal(UIFunctions.EggyOutside, Position("BackgroundImg/Eggy"));
            string[] totals = new string[5];
            for (int i = 0; i < 5; i++)
            {
                int gift = int.Parse(TextOf("UI/Fruits/NewFruits/NewFruit_" + "ABCDE"[i] + "/Text"));
                // The gift is a multiple of the length, between 5 and 19 times it; for length 3
                // that is one of 15, 18 and so on, up to 57.
                Assert.InRange(gift, 5 * length, 19 * length);
                Assert.Equal(0, gift % length);
                totals[i] = TextOf("UI/Fruits/Fruit_" + "ABCDE"[i] + "/FruitNum");
                // A new player starts with 80 of each fruit, so each total is 80 plus its gift.
                Assert.Equal((80 + gift).ToString(), totals[i]);
            }
            Home.Tap("UI/Fruits/NewFruits/NewFruitsClose");
            Assert.Equal(UIFunctions.RugsInside, Position("BackgroundImg/Rugs"));

            Home.Load();
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(totals[i], TextOf("UI/Fruits/Fruit_" + "ABCDE"[i] + "/FruitNum"));
            }
        }
    }

    [Fact]
    public void FruitWindowOpensAndCloses()
    {
        Load();
        Home.Tap("UI/FruitsOpen");
        Assert.Equal(UIHome.BagInside, Position("UI/Fruits"));
        Assert.Equal(UIFunctions.RugsOutside, Position("BackgroundImg/Rugs"));
        Assert.Equal(UIFunctions.EggyOutside, Position("BackgroundImg/Eggy"));
        Home.Tap("UI/Fruits/FruitsClose");
        Assert.Equal(UIHome.BagOutside, Position("UI/Fruits"));
        Assert.Equal(UIFunctions.RugsInside, Position("BackgroundImg/Rugs"));
        Assert.Equal(UIFunctions.EggyInside, Position("BackgroundImg/Eggy"));

        // Closing NewFruits is expected to close the whole fruit window and bring the pet back.
        Home.Tap("UI/FruitsOpen");
        Home.Tap("UI/Fruits/NewFruits/NewFruitsClose");
        Assert.Equal(UIHome.BagOutside, Position("UI/Fruits"));
        Assert.Equal(UIHome.BagOutside, Position("UI/Fruits/NewFruits"));
        Assert.Equal(UIFunctions.EggyInside, Position("BackgroundImg/Eggy"));
    }

    [Fact]
    public void FruitCountsLoadWithEightyForANewPlayer()
    {
        // Fruit_A was never saved, so its expected 80 is the starting count for a new player.
        Load(("Fruit_C", 150));
        Assert.Equal("80", TextOf("UI/Fruits/Fruit_A/FruitNum"));
        Assert.Equal("150", TextOf("UI/Fruits/Fruit_C/FruitNum"));
    }

    [Fact]
    public void HundredFruitBuyTenStones()
    {
        Load(("Fruit_A", 100), ("Fruit_B", 99), ("Stone", 5ul));
        // Below 100 fruit the buy button is off, and tapping it leaves the fruit and the stones
        // unchanged.
        Assert.False(Interactable("UI/Fruits/Fruit_B/FruitBuyStone"));
        Home.Tap("UI/Fruits/Fruit_B/FruitBuyStone");
        Assert.Equal(99, SaveGame.Load<int>("Fruit_B"));
        Assert.Equal("5", TextOf("UI/Stone/StoneText"));

        // At exactly 100 fruit, one buy spends all 100 and adds 10 stones, so 5 becomes 15, and
        // the button turns off at 0.
        Home.Tap("UI/Fruits/Fruit_A/FruitBuyStone");
        Assert.Equal(0, SaveGame.Load<int>("Fruit_A"));
        Assert.Equal(15ul, SaveGame.Load<ulong>("Stone"));
        Assert.Equal("0", TextOf("UI/Fruits/Fruit_A/FruitNum"));
        Assert.Equal("15", TextOf("UI/Stone/StoneText"));
        Assert.False(Interactable("UI/Fruits/Fruit_A/FruitBuyStone"));
    }
}
