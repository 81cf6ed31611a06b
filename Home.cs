// The start: does Unity's part for the home scene. It builds the scene's objects, attaches the
// scripts, runs their frames and takes taps typed on standard input, one button path a line.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Home
{
    /// <summary>
    /// Creates an object named after the text past the last slash and parents it to the object that
    /// the text before the slash finds, so "UI/Bag/BagClose" gives BagClose under UI/Bag. A path
    /// with no slash gives a root, since LastIndexOf returns -1 and Substring(0) keeps the whole
    /// path. The parent must already exist: if Find returns null, the new object silently becomes a
    /// root.
    /// </summary>
    static GameObject Add(string path)
    {
        int slash = path.LastIndexOf('/');
        return new GameObject(path.Substring(slash + 1), slash < 0 ? null : GameObject.Find(path.Substring(0, slash)));
    }

    // The art is a blank placeholder: each Image gets a blank Sprite named after its object.
    static void AddImage(string path)
    {
        GameObject obj = Add(path);
        obj.AddComponent<Image>().sprite = new Sprite { name = obj.name };
    }

    // As a scene's OnClick does, a tap on the button runs the handler.
    static void Wire(string path, Action handler)
    {
        // Each call adds a new Button and sets its one handler, but Tap reads only the first
        // Button on the object, so each path should be wired once.
        GameObject.Find(path).AddComponent<Button>().onClick = handler;
    }

    /// <summary>
    /// Engine.Clear drops the previous scene and its scripts, so Load can run again, as the tests
    /// do, and rebuild everything from the saves.
    /// </summary>
    public static void Load()
    {
        Engine.Clear();
        // Parents are listed before their children, since Add looks each parent up by its path.
        foreach (string path in new[] { "BackgroundImg", "BackgroundImg/Eggy", "BackgroundImg/Rugs", "BackgroundImg/Level",
            "BackgroundImg/Level/CatsProfitTotal", "UI", "UI/BagOpen", "UI/FruitsOpen", "UI/Stone", "UI/BackedFruits",
            "UI/Bag", "UI/Bag/BagClose", "UI/Bag/FoodsClose", "UI/Bag/BagPacks", "UI/Bag/BagPacks/BagConfirm",
            "UI/Bag/BagPacks/BagConfirmed", "UI/Fruits", "UI/Fruits/FruitsClose", "UI/Fruits/NewFruits",
            "UI/Fruits/NewFruits/NewFruitsClose" })
        {
            Add(path);
        }
        Add("BackgroundImg/Level/CatsProfitTotal/CatsProfitTotalText").AddComponent<Text>();
        Add("UI/Stone/StoneText").AddComponent<Text>();
        AddImage("UI/Bag/EmptyPack");
        // Each code gives a list letter and its highest number, counted by char from '1': A9 makes
        // FoodA with images A1 to A9, B3 makes B1 to B3, and C2 makes C1 and C2.
        foreach (string last in new[] { "A9", "B3", "C2" })
        {
            string list = "UI/Bag/Food" + last[0];
            Add(list);
            for (char i = '1'; i <= last[1]; i++)
            {
                AddImage(list + "/" + last[0] + i);
            }
        }
        foreach (string pack in new[] { "PackA", "PackB", "PackC" })
        {
            AddImage("UI/Bag/BagPacks/" + pack);
        }
        foreach (char fruit in "ABCDE")
        {
            Add("UI/Fruits/Fruit_" + fruit);
            Add("UI/Fruits/Fruit_" + fruit + "/FruitNum").AddComponent<Text>();
            Add("UI/Fruits/Fruit_" + fruit + "/FruitBuyStone");
            Add("UI/Fruits/NewFruits/NewFruit_" + fruit);
            Add("UI/Fruits/NewFruits/NewFruit_" + fruit + "/Text").AddComponent<Text>();
        }
        // Panels start off-screen; the pet and the rugs on screen.
        foreach (string panel in new[] { "UI/Bag", "UI/Bag/FoodA", "UI/Bag/FoodB", "UI/Bag/FoodC", "UI/BackedFruits",
            "UI/Fruits", "UI/Fruits/NewFruits" })
        {
            GameObject.Find(panel).transform.localPosition = UIHome.BagOutside;
        }
        // The confirmed mark has its own off-screen position, separate from the panels.
        GameObject.Find("UI/Bag/BagPacks/BagConfirmed").transform.localPosition = UIHome.BagConfirmedOutside;

        // AddComponent runs each script's Awake at once, so LoadScence and UIFunctions have set
        // their static fields before UIHome and UIFruits exist. Every Start waits for the frame at
        // the end of Load and runs in this order.
        GameObject ui = GameObject.Find("UI");
        ui.AddComponent<LoadScence>();
        ui.AddComponent<UIFunctions>();
        UIHome home = ui.AddComponent<UIHome>();
        UIFruits fruits = ui.AddComponent<UIFruits>();

        // The handlers are bound to the instances just added, so the wiring must follow the
        // AddComponent calls.
        Wire("UI/BagOpen", home.ShowBag);
        Wire("UI/Bag/BagClose", home.HideBag);
        Wire("UI/Bag/FoodsClose", home.HideFoods);
        Wire("UI/Bag/BagPacks/PackA", home.ShowFoodA);
        Wire("UI/Bag/BagPacks/PackB", home.ShowFoodB);
        Wire("UI/Bag/BagPacks/PackC", home.ShowFoodC);
        Wire("UI/Bag/BagPacks/BagConfirm", home.ClickConfirm);
        Wire("UI/BackedFruits", home.ClickBackedFruits);
        Wire("UI/FruitsOpen", fruits.FruitsInside);
        Wire("UI/Fruits/FruitsClose", fruits.FruitsOutside);
        Wire("UI/Fruits/NewFruits/NewFruitsClose", fruits.NewFruitsOutside);
        Wire("UI/Fruits/Fruit_A/FruitBuyStone", fruits.ClickFruit_ABuyStone);
        Wire("UI/Fruits/Fruit_B/FruitBuyStone", fruits.ClickFruit_BBuyStone);
        Wire("UI/Fruits/Fruit_C/FruitBuyStone", fruits.ClickFruit_CBuyStone);
        Wire("UI/Fruits/Fruit_D/FruitBuyStone", fruits.ClickFruit_DBuyStone);
        Wire("UI/Fruits/Fruit_E/FruitBuyStone", fruits.ClickFruit_EBuyStone);
        Engine.Frame();
    }

    // A tap on a button that is not interactable does nothing; a frame runs after each tap.
    public static string Tap(string path)
    {
        // Find gives null for an unknown path, and GetComponent gives null for an object without a
        // Button; both cases end in the no-button line instead of a screen.
        GameObject obj = GameObject.Find(path);
        Button button = obj == null ? null : obj.GetComponent<Button>();
        if (button == null)
        {
            return path + " is no button\n";
        }
        if (button.interactable)
        {
            button.onClick();
        }
        Engine.Frame();
        return Screen();
    }

    // Each object on one line, indented by depth: position, Text, Button and Image.
    public static string Screen()
    {
        // Roots print in the order they were made, each followed by its whole subtree.
        StringBuilder screen = new StringBuilder();
        foreach (Transform root in Engine.Roots)
        {
            Print(root, 0, screen);
        }
        return screen.ToString();
    }

    /// <summary>
    /// Prints the object, then its children depth-first, each one level deeper at two spaces a
    /// level, so BagClose under UI/Bag is indented four spaces and followed by its position as "(x,
    /// y)".
    /// </summary>
    static void Print(Transform transform, int depth, StringBuilder screen)
    {
        GameObject obj = transform.gameObject;
        screen.Append(' ', depth * 2).Append(obj.name).Append(' ').Append(transform.localPosition);
        Text text = obj.GetComponent<Text>();
        Button button = obj.GetComponent<Button>();
        Image image = obj.GetComponent<Image>();
        if (text != null)
        {
            screen.Append(" text=").Append(text.text);
        }
        if (button != null)
        {
            screen.Append(button.interactable ? " [button]" : " [button off]");
        }
        if (image != null)
        {
            screen.Append(" sprite=").Append(image.sprite == null ? "none" : image.sprite.name);
        }
        screen.AppendLine();
        foreach (Transform child in transform.Children)
        {
            Print(child, depth + 1, screen);
        }
    }

    /// <summary>
    /// Prints the first screen, then taps one trimmed path per input line until input ends,
    /// skipping blank lines and echoing each tap before its result.
    /// </summary>
    static void Main()
    {
        Load();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Console.WriteLine("> tap " + line.Trim());
                Console.Write(Tap(line.Trim()));
            }
        }
    }
}
