// The console host's build settings, in place of Unity's scene files: each scene's objects with the
// fields that the scripts look up or bind, built in code. Missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code and keeps the click wiring of the scene on show, which Host reads to
/// run a button's action.
/// </summary>
static class Scenes
{
    /// <summary>The action that a click on each button runs, as the scene wired it.</summary>
    internal static readonly Dictionary<GameObject, Action> actions = new Dictionary<GameObject, Action>();
    /// <summary>
    /// The BaseButtons of the scene being built; the build methods bind its load and open methods
    /// to buttons, so it must be set before build runs.
    /// </summary>
    static BaseButtons menu;

    /// <summary>
    /// Loading holds the arena at index 1 and no scene takes index 2; the host's Engine.Start(0)
    /// opens Main Screen.
    /// </summary>
    internal static void Register()
    {
        Add("Main Screen", 0, MainScreen);
        Add("Loading", 1, Loading);
        Add("Customize", 3, Customize);
        // The lambda runs at load time, after Add has made the new menu, so Exit binds that
        // scene's BaseButtons and not one from an earlier scene.
        Add("Patch_notes", 4, () => Button("Exit", menu.LoadMainScreen));
        Add("Settings", 5, Settings);
        Add("Statistics", 6, Statistics);
        Add("NewGame", 7, NewGame);
    }

    /// <summary>Every scene starts with the menu's BaseButtons, so that its Update runs first, and the fade.</summary>
    static void Add(string name, int buildIndex, Action build) => Engine.AddScene(name, buildIndex, () =>
    {
        Console.WriteLine("scene " + name);
        // Clearing first drops the buttons of the scene just unloaded, whose objects are gone.
        actions.Clear();
        menu = Make<BaseButtons>("Menu");
        // Crossfade is a child of a Transition object that has a Canvas, and the Crossfade script
        // sits beside an Animator on it.
        Make<Crossfade>("Crossfade", Make("Transition", null, typeof(Canvas)), typeof(Animator));
        build();
    });

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // With no parent the object stays at the root, where Show lists it and a scene load
        // removes it.
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>An object with the other components, then T.</summary>
    static T Make<T>(string name, GameObject parent = null, params Type[] others) where T : Component
    {
        // Make<highscore>("High Score", null, typeof(TMP_Text)) makes one object with a TMP_Text
        // and then a highscore, and returns the highscore.
        return Make(name, parent, others.Append(typeof(T)).ToArray()).GetComponent<T>();
    }

    static GameObject Button(string name, Action click, GameObject parent = null)
    {
        // A button is an Image that takes raycasts, so Host can click it, plus a ButtonBehaviour
        // and a child label carrying the button's name, which is the text Frame prints.
        GameObject button = Make(name, parent, typeof(Image), typeof(ButtonBehaviour));
        Make<TMP_Text>("Text (TMP)", button).text = name;
        ButtonBehaviour grow = button.GetComponent<ButtonBehaviour>();
        grow.multiplier = 1.1f;
        grow.Time = 0.1f;
        // With no click action, as for swatches and faces, a click reaches only pointer-down
        // handlers on the target; repeated names in one scene do not clash, since the key is the
        // object.
        if (click != null)
            actions[button] = click;
        return button;
    }

    /// <summary>
    /// Fills the public reference fields left empty with blank placeholders named after the field: a
    /// child object with the field's component type (GameObject fields under prefabs when given), or a
    /// named asset.
    /// </summary>
    static T Fill<T>(T script, GameObject prefabs = null) where T : Component
    {
        // Only public instance fields are seen; private or static references stay as they are.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields already set, such as map and player in Loading, and fields of other types,
            // such as ints and strings, are left alone.
            if (field.GetValue(script) is not null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
                continue;
            // A GameObject field gets an empty object named after the field, under prefabs if
            // given, else under the script's object, so NdMapGenerator's coconut lands under the
            // inactive Prefabs root; a Transform type becomes the new child's own transform, and
            // any other component is added to a new child.
            if (type == typeof(GameObject))
                field.SetValue(script, Make(field.Name, prefabs ?? script.gameObject));
            else if (typeof(Transform).IsAssignableFrom(type))
                field.SetValue(script, Make(field.Name, script.gameObject, type).transform);
            else if (typeof(Component).IsAssignableFrom(type))
                field.SetValue(script, Make(field.Name, script.gameObject).AddComponent(type));
            else
            {
                // Anything else, such as a Sprite or an AudioClip, is made with its parameterless
                // constructor and named after the field, with no object behind it.
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = field.Name;
                field.SetValue(script, asset);
            }
        }
        // The script is returned so calls can chain, as in Fill(Make<NewGameButtons>("Options")).
        return script;
    }

    static void MainScreen()
    {
        // The sheet address comes from SHEET_URL when it is set, else from a local default; only
        // the URL is set here, and the download is left to the game's scripts.
        Make<SpreadsheetAPI>("GSapi").url = Environment.GetEnvironmentVariable("SHEET_URL") ?? "http://127.0.0.1:8089/free_items.csv";
        Make<PlayerData>("Data");
        highscore high = Make<highscore>("High Score", null, typeof(TMP_Text));
        // The score label is the TMP_Text on the same object, bound by hand.
        high.hiscore = high.GetComponent<TMP_Text>();
        VersionInfo version = Make<VersionInfo>("Version", null, typeof(TMP_Text));
        version.Version = version.GetComponent<TMP_Text>();
        // The Ads component is kept so both ad buttons bind its methods.
        Inter ads = Make<Inter>("Ads");
        Button("Play", menu.LoadGameSettings);
        Button("Customize", menu.LoadCustomizer);
        Button("Patch Notes", menu.LoadPatchNotes);
        Button("Settings", menu.LoadSettings);
        Button("Statistics", menu.LoadStats);
        Button("Exit", menu.ExitGame);
        Button("Itch", menu.OpenItch);
        Button("Discord", menu.OpenDiscord);
        Button("GitHub", menu.OpenGitHubProject);
        Button("Profile", menu.OpenGitHubProfile);
        Button("Load Ad", ads.LoadAd);
        Button("Show Ad", ads.ShowAd);
    }

    static void Customize()
    {
        CoinsAmount coins = Make<CoinsAmount>("Coins", null, typeof(TMP_Text));
        // The coin count shows on the TMP_Text of the same object.
        coins.coin_amount = coins.GetComponent<TMP_Text>();
        // Makes a Mallow root with an Image and MallowColor, and a Face child with an Image and
        // MallowFace, whose empty public references Fill then gives placeholders.
        Fill(Make<MallowFace>("Face", Make("Mallow", null, typeof(Image), typeof(MallowColor)), typeof(Image)));
        TellCustom name = Make<TellCustom>("Name", null, typeof(TMP_Text));
        name.SText = name.GetComponent<TMP_Text>();
        // Classic and Neutral come without a lock; each other item gets one with its codename,
        // number and price, so Burned is Color number 1 for 50 coins and Happy is Face number 2
        // for 30.
        Swatch("Classic", new Color(1, 0, 0));
        Lock(Swatch("Burned", new Color(0.36f, 0.2f, 0.1f)), "Color", 1, 50);
        Lock(Swatch("Raw", new Color(0.96f, 0.93f, 0.85f)), "Color", 2, 100);
        Face("Neutral", 1);
        Lock(Face("Happy", 2), "Face", 2, 30);
        Button("Exit", menu.LoadMainScreen);
        Button("Patch Notes", menu.LoadPatchNotes);
    }

    static GameObject Swatch(string name, Color color)
    {
        // The ColorChanger is added after the button's Image and ButtonBehaviour, so it is the
        // last component on the button.
        ColorChanger swatch = Button(name, null).AddComponent<ColorChanger>();
        swatch.changerColor = color;
        swatch.ColorName = name;
        return swatch.gameObject;
    }

    static GameObject Face(string name, int id)
    {
        FaceChanger face = Button(name, null).AddComponent<FaceChanger>();
        face.FaceName = name;
        face.FaceID = id;
        // Fill runs after the name and id are set, and leaves them alone because they are not
        // object references.
        return Fill(face).gameObject;
    }

    /// <summary>A shop lock over a swatch or face, with the coin icon and price label that Buy_Feature looks up.</summary>
    static void Lock(GameObject item, string codename, int number, int price)
    {
        // The lock is a child of the item, so Host's Top prefers it over the item when it handles
        // pointer-down, and Show lists it under the item.
        Buy_Feature buy = Make<Buy_Feature>("Lock", item);
        buy.codename = codename;
        buy.color_number = number;
        buy.price = price;
        Make<Image>("Image", buy.gameObject);
        Make<TMP_Text>("Text (TMP)", buy.gameObject, typeof(RectTransform));
        // Fill comes after the icon and label children are made, so only references still empty
        // get placeholders.
        Fill(buy);
    }

    static void Settings()
    {
        GameObject dialog = Make("Reset Dialog", null);
        Confirmation confirm = Make<Confirmation>("Dialog");
        confirm.confirm_screen = dialog;
        confirm.open_esc = 0;
        confirm.close_esc = 1;
        Button("Yes", menu.ResetALL, dialog);
        Button("No", confirm.Toggle_confirm, dialog);
        // Hidden after its Yes and No buttons are added, so they start inactive: Host neither
        // finds nor shows them until the dialog is active again.
        dialog.SetActive(false);
        Button("Reset", confirm.Toggle_confirm);
        Button("Exit", menu.LoadMainScreen);
    }

    static void Statistics()
    {
        StatsArrows stats = Make<StatsArrows>("Stats");
        // The scroll area is a child of Stats with a RectTransform, so Show reports its anchored
        // position.
        stats.scroll_area = Make("Scroll Area", stats.gameObject, typeof(RectTransform));
        Button("Up", stats.UpArrow);
        Button("Down", stats.DownArrow);
        Button("Exit", menu.LoadMainScreen);
    }

    static void NewGame()
    {
        // Options gets its placeholders before its methods are bound to the buttons below.
        NewGameButtons options = Fill(Make<NewGameButtons>("Options"));
        // Feedback is a label object of its own; Hint puts On_hover_feedback only on Low and
        // Cheats On.
        Make<Feedback>("Feedback", null, typeof(TMP_Text));
        Button("Grass", options.SelectMap_Grass);
        Button("Snow", options.SelectMap_Snow);
        Button("Desert", options.SelectMap_Desert);
        Button("High", options.SelectQuality_high);
        Hint(Button("Low", options.SelectQuality_low), "Fewer effects, for slower machines.", new Color(1, 0.85f, 0.3f));
        Button("Fast", options.SelectSpeed_fast);
        Button("Medium", options.SelectSpeed_medium);
        Button("Slow", options.SelectSpeed_slow);
        Hint(Button("Cheats On", options.Activate_cheats), "Opens the chat commands /spawn, /tp, /god and /coins.", new Color(0.5f, 0.8f, 1));
        Button("Cheats Off", options.DeActivate_cheats);
        Button("Start", options.StartGame);
        Button("Exit", menu.LoadMainScreen);
    }

    static void Hint(GameObject button, string hint, Color color)
    {
        On_hover_feedback feedback = button.AddComponent<On_hover_feedback>();
        feedback.feedback = hint;
        feedback.color = color;
    }

    /// <summary>The arena: a run of the game.</summary>
    static void Loading()
    {
        // The player carries a SpriteRenderer and MallowColor, with its face as a child, as in
        // Customize but with sprites in place of images.
        GameObject player = Make("player", null, typeof(SpriteRenderer), typeof(MallowColor));
        Fill(Make<MallowFace>("Face", player, typeof(SpriteRenderer)));

        // Prefabs lie under an inactive root, so they are neither found nor updated; their clones are active.
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        NdMapGenerator map = Make<NdMapGenerator>("Map", null, typeof(Volume));
        // Ground is a child of Map with a SpriteRenderer; it and the player are set by hand before
        // Fill, so Fill keeps them.
        map.map = Make("Ground", map.gameObject, typeof(SpriteRenderer));
        map.player = player;
        // With prefabs given, each remaining GameObject field becomes an empty object under the
        // inactive Prefabs root, and each component field becomes a child of Map.
        Fill(map, prefabs);
        // The coconut and oasis placeholders made by Fill get their DynGen here, and the oasis
        // also gets a 12 by 8 box collider that Physics2D.OverlapBoxAll tests.
        DynGen coconut = map.coconut.AddComponent<DynGen>();
        coconut.type = 1;
        coconut.chance = 50;
        map.oasis.AddComponent<BoxCollider2D>().size = new Vector2(12, 8);
        map.oasis.AddComponent<DynGen>().type = 2;
        // Map_Updates turns on those of the chosen map.
        foreach (ParticleSystem particles in new[] { map.snow_trail, map.Default_Particles, map.Snow_Particles, map.Desert_Particles })
            particles.gameObject.SetActive(false);

        // The four managers share one root object, so hiding or destroying it stops all their
        // coroutines at once.
        GameObject managers = Make("Managers", null, typeof(EnemyManager), typeof(TimeManager), typeof(EffectManager), typeof(DamageAura));
        Fill(managers.GetComponent<EffectManager>());
        // The aura is a sprite child of Managers, handed to DamageAura by hand.
        managers.GetComponent<DamageAura>().Aura = Make("Aura", managers, typeof(SpriteRenderer));

        GameObject pause = Make("Pause Menu", null);
        TMP_Text score = Make<TMP_Text>("Score", pause);
        GameObject stats = Make("Stats Panel", pause);
        GameButtons game = Make<GameButtons>("Game");
        game.FullStats = stats;
        game.PauseAura = pause;
        game.survived = score;
        // The pause Confirmation sits on the Game object and uses 1 for both esc values, where the
        // settings dialog uses 0 and 1.
        Confirmation confirm = game.gameObject.AddComponent<Confirmation>();
        confirm.confirm_screen = pause;
        confirm.open_esc = 1;
        confirm.close_esc = 1;
        Button("Resume", confirm.Toggle_confirm, pause);
        Button("Info", game.ToggleInfo, pause);
        Button("Exit", game.CloseGame, pause);
        // Hidden after its three buttons exist, so the run starts with the menu and its buttons
        // inactive.
        pause.SetActive(false);

        Chat chat = Make<Chat>("Chat");
        // Chat and GameButtons share the one Chat Panel object through the chained assignment.
        chat.chat_manager = game.chat_manager = Make("Chat Panel", chat.gameObject);
        chat.chat = Make<TMP_InputField>("Input", chat.chat_manager);
        chat.chat_text = Make<TMP_Text>("Chat Text", chat.gameObject);
        chat.PauseItself = pause;
        // Filled with prefabs, so Chat's empty GameObject fields go under the inactive Prefabs
        // root; Fill(game) gets none, so GameButtons' go under Game.
        Fill(chat, prefabs);
        Fill(game);
        // The panel is hidden last, after its input field was made under it.
        chat.chat_manager.SetActive(false);

        // Hud carries OnGameFinish; its Coins child has a TMP_Text, CoinsAmount, Animator and then
        // Coins, and CoinsAmount writes to that same label.
        Coins coins = Make<Coins>("Coins", Make("Hud", null, typeof(OnGameFinish)), typeof(TMP_Text), typeof(CoinsAmount), typeof(Animator));
        coins.GetComponent<CoinsAmount>().coin_amount = coins.GetComponent<TMP_Text>();
        // Light Effects is a root object with OnLowQuality and nothing else.
        Make("Light Effects", null, typeof(OnLowQuality));
    }
}
