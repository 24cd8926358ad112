// The game's scenes, built in code as Unity's scene files would hold them: each object with its
// components and the values that Unity's inspector would give them (private [SerializeField]
// fields too, set by reflection as Unity's scene loader does). Art is a blank placeholder sprite
// named after what it shows.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Taps and ticks that Unity's scene also wires to a second call: the click sound, or the
    /// sound toggle's value change to ToggleMute.</summary>
    public static readonly Dictionary<string, string> AlsoOnClick = new Dictionary<string, string>
    {
        ["MenuManager.OpenWorld"] = "MenuManager.MunuSound",
        ["MenuManager.BackButton"] = "MenuManager.MunuSound",
        ["MenuManager.OpenShopMenu"] = "MenuManager.MunuSound",
        ["ToggleSound.isOn"] = "Canvas.ToggleMute",
    };

    /// <summary>
    /// Index 0 is the menu, which Host.Start loads first; index n builds level n through Level(n).
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene(0, "Menu", Menu);
        SceneManager.AddScene(1, "Level1", () => Level(1));
        SceneManager.AddScene(2, "Level2", () => Level(2));
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y are world coordinates that the
        // Transform setter turns into a local position. For example, a child at (8, 24.6) of an
        // object at (8, 24) gets local (0, 0.6).
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y);
        // A new object has never been awoken, so turning it off here sends no OnDisable.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(this GameObject g, object fields = null) where T : Component, new() => Set(g.AddComponent<T>(), fields);

    /// <summary>
    /// Each public property of fields names a field on target, found on its type or any base type,
    /// private fields included; a null fields changes nothing. A name with no such field walks past
    /// object, where Field calls GetField on null and throws NullReferenceException.
    /// </summary>
    static T Set<T>(T target, object fields)
    {
        foreach (PropertyInfo p in fields?.GetType().GetProperties() ?? new PropertyInfo[0])
        {
            FieldInfo f = Field(target.GetType(), p.Name);
            object v = p.GetValue(fields);
            // Primitive fields get the value converted, so speed = 10 fits a float field as 10f.
            // Other values, including arrays, sprites, lists and strings, are stored as they are.
            f.SetValue(target, v is IConvertible && f.FieldType.IsPrimitive ? Convert.ChangeType(v, f.FieldType) : v);
        }
        return target;
    }

    static FieldInfo Field(Type t, string name) =>
        t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(t.BaseType, name);

    /// <summary>
    /// Each call makes a new Sprite, so two calls with the same name give two objects.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static Text Label(GameObject parent, string name, string text) => Obj(name, parent).Add<Text>(new { text });

    static Image Picture(GameObject parent, string name, string sprite, bool active = true) =>
        Obj(name, parent, active: active).Add<Image>(new { sprite = Art(sprite) });

    /// <summary>
    /// Builds the menu: a start panel with the character carousel; inactive world, level and shop
    /// panels; the consent menu; and the managers that get these panels in their fields.
    /// </summary>
    static void Menu()
    {
        GameObject canvas = Obj("MenuCanvas");
        canvas.Add<Canvas>();

        GameObject start = Obj("StartPanel", canvas);
        Label(start, "Title", "Main menu");
        GameObject carousel = Obj("CharacterManager", start);
        for (int i = 1; i <= 3; i++) Picture(carousel, "Character" + i, "character" + i);

        GameObject worlds = Obj("WorldsChoosePanel", canvas, active: false);
        Label(worlds, "Title", "Choose a world and a level");
        GameObject levels1 = Obj("LevelsWorld1", worlds, active: false), levels2 = Obj("LevelsWorld2", worlds, active: false);
        Label(levels2, "Soon", "More levels soon");

        GameObject shop = Obj("ShopCharacterPanel", canvas, active: false);
        Label(shop, "Title", "Character shop");
        Image outline = Picture(shop, "Outline", "outline");
        GameObject buy = Obj("BuyButton", shop);
        Label(buy, "Label", "Buy");
        var cards = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cards[i] = Obj("Card" + (i + 1), shop);
            // Only Card1 is interactable, and only the other two show their lock.
            cards[i].Add<CanvasGroup>(new { interactable = i == 0 });
            cards[i].Add<Image>(new { sprite = Art("character" + (i + 1)) });
            Picture(cards[i], "locked", "lock", active: i > 0);
        }

        // Both managers get the world panel; characterSelectionPanel is the start panel for one
        // and the shop for the other.
        carousel.Add<CharacterManager>(new { WorldsChoosePanel = worlds, characterSelectionPanel = start });
        Obj("SelectCharacterManager", shop).Add<SelectCharacterManager>(new
        {
            selectedItem = outline, selectedButton = buy, gemShopCountText = Label(shop, "GemText", ""),
            character = cards, WorldsChoosePanel = worlds, characterSelectionPanel = shop,
        });
        // World buttons get no label and level buttons an empty one, so the lock is child 0 on a
        // world button and child 1 on a level button.
        Obj("LevelManager").Add<LevelManager>(new
        {
            worldButtons = new[] { LockedButton(worlds, "World1", null), LockedButton(worlds, "World2", null) },
            levelButtons = new[] { LockedButton(levels1, "Level1", ""), LockedButton(levels1, "Level2", "") },
            LevelsChoosePanel = new[] { levels1, levels2 },
        });

        GameObject gdprMenu = Obj("GdprMenu", canvas);
        Label(gdprMenu, "Question", "Personalized ads?");
        Obj("GdprShowing").Add<GdprShowing>(new { GdprMenu = gdprMenu, PersonalizedBtn = Obj("Yes", gdprMenu), RandomBtn = Obj("No", gdprMenu) });

        Obj("ButtonClick").Add<ButtonClick>();
        GameObject music = Obj("MusicManager");
        music.Add<AudioSource>();
        music.Add<MusicManager>();
        GameObject menu = Obj("MenuManager");
        menu.Add<AudioSource>();
        menu.Add<MenuManager>(new { StartPanel = start, WorldsChoosePanel = worlds, ShopCharacterPanel = shop, link = "https://games.example/more" });
    }

    /// <summary>A locked button: child 0 is its label (levels only), the last child its lock.</summary>
    static Button LockedButton(GameObject parent, string name, string label)
    {
        GameObject button = Obj(name, parent);
        if (label != null) Label(button, "Label", label);
        Picture(button, "Lock", "lock");
        // Every such button starts not interactable.
        return button.Add<Button>(new { interactable = false });
    }
}
