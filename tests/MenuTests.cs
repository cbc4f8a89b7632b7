/*
 * Drives the game through the host with clicks, key presses and waits, then checks the active
 * scene, saved preferences, playerdata.json, printed lines and the state of scene objects. Each
 * test starts at the Main Screen with empty preferences in a folder of its own. Tests that use the
 * free item sheet serve it from this machine, and build a new host after setting SHEET_URL.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void Buttons_and_Escape_change_scene_and_Exit_quits()
    {
        // This Escape arrives after the fade out but before the fade in ends, so it is refused and
        // the scene stays Customize.
        Do("click Customize", Loaded, "key Escape", "wait 0.5");
        Assert.Equal("Customize", Scene);
        Do("key Escape", Settled);
        Assert.Equal("Main Screen", Scene);
        // Exit from Statistics leads back to the Main Screen.
        Do("click Statistics", Settled, "click Exit", Settled);
        Assert.Equal("Main Screen", Scene);
        Do("click Settings", Settled);
        // Splitting on the message gives one more piece than it occurs, so one piece after the
        // first means that two clicks saved once.
        Assert.Single(Do("click Exit", "click Exit", Settled).Split("Saved Data to json")[1..]);
        Assert.Equal("Main Screen", Scene);
        string log = Do("click Itch", "click GitHub", "click Profile");
        Assert.Contains("open https://example-developer.itch.example/mallow-rush-the-pixel-bandit", log);
        Assert.Contains("open https://github.com/example-developer/ThePixelBanditExe", log);
        // OpenURL prints "open " and the address on a line of its own; the newline shows that the
        // profile address ends there.
        Assert.Contains("open https://github.com/example-developer\n", log);
        // Exit on the Main Screen quits only after a delay: still not requested at 0.2 seconds,
        // requested by 0.4.
        Do("click Exit", "wait 0.2");
        Assert.False(Engine.QuitRequested);
        Do("wait 0.2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Patch_notes_return_to_the_scene_that_opened_them()
    {
        Do("click Patch Notes", Settled);
        Assert.Equal("Patch_notes", Scene);
        Do("key Escape", Settled);
        Assert.Equal("Main Screen", Scene);
        // Escape from the patch notes returns to whichever scene opened them, here Customize
        // instead of the Main Screen.
        Do("click Customize", Settled, "click Patch Notes", Settled, "key Escape", Settled);
        Assert.Equal("Customize", Scene);
    }

    [Fact]
    public void Reset_asks_first_and_clears_all_progress()
    {
        PlayerPrefs.SetInt("Coins", 80);
        PlayerPrefs.SetInt("Color1", 1);
        Do("click Settings", Settled, "click Reset");
        Assert.NotNull(GameObject.Find("Reset Dialog"));
        // Escape here only closes the dialog; the scene stays Settings.
        Do("key Escape", Settled);
        Assert.Null(GameObject.Find("Reset Dialog"));
        Assert.Equal("Settings", Scene);
        // Confirming clears the coins and the unlocks, both in PlayerPrefs and in playerdata.json.
        Do("click Reset", "click Yes", Settled);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Color1"));
        string saved = File.ReadAllText(Path.Combine(dir, "playerdata.json"));
        Assert.Contains("\"money\": 0", saved);
        Assert.DoesNotContain("\"unlocked\": 1", saved);
        Do("key Escape", Settled);
        Assert.Equal("Main Screen", Scene);
    }

    [Fact]
    public void Locked_items_are_bought_with_coins_and_picks_show_on_the_preview()
    {
        PlayerPrefs.SetInt("Coins", 80);
        Do("click Customize");
        // Steps about one frame at a time so that the clicks come as soon as Customize is loaded.
        while (Scene != "Customize")
            Do("wait 0.016");
        // Burned costs 50, so 80 coins leave 30; buying removes its Lock and marks Color1
        // unlocked.
        Assert.Contains("Coins: 30 coins", Do("click Burned"));
        Assert.Null(GameObject.Find("Burned").transform.Find("Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("Color1"));
        Assert.Contains("\"unlocked\": 1", File.ReadAllText(Path.Combine(dir, "playerdata.json")));
        Do("click Raw");
        // Raw costs 100 and only 30 coins are left, so the lock plays no_coins.
        Assert.Equal("no_coins", Find<Buy_Feature>("Lock").animator.state);
        Assert.Equal("100", GameObject.Find("Raw").transform.Find("Lock").Find("Text (TMP)").GetComponent<TMP_Text>().text);
        Do("click Burned", "wait 0.05");
        Color preview = Find<Image>("Mallow").color;
        Assert.Equal((0.36f, 0.2f, 0.1f), (preview.r, preview.g, preview.b));
        TMP_Text name = Find<TMP_Text>("Name");
        Assert.Equal("Neutral Burned Mallow", name.text);
        Assert.Equal(Color.white, name.color);
        Assert.Equal("ClassicFace", Find<Image>("Face").sprite.name);
        // Happy takes the last 30 coins: Face2 is unlocked, 0 coins remain and the face shows
        // HappyFace.
        Do("click Happy", "click Happy", "wait 0.05");
        Assert.Equal(1, PlayerPrefs.GetInt("Face2"));
        Assert.Equal("0 coins", Find<TMP_Text>("Coins").text);
        Assert.Equal("HappyFace", Find<Image>("Face").sprite.name);
    }

    [Fact]
    public void Items_on_the_free_item_sheet_show_FREE_and_cost_nothing()
    {
        PlayerPrefs.SetString("free_item_3", "Color2");
        Environment.SetEnvironmentVariable("SHEET_URL", Serve(File.ReadAllText("free_items.csv")));
        host = new Host();
        // Slot 3 held Color2 before loading; the sheet fills slots 1 and 2 and empties the rest,
        // so joining gives "Color1 Face2" and three empty strings separated by spaces.
        Assert.Equal("Color1 Face2   ", string.Join(" ", Slots()));
        Do("click Customize", Settled);
        Transform item = GameObject.Find("Burned").transform.Find("Lock");
        TMP_Text price = item.Find("Text (TMP)").GetComponent<TMP_Text>();
        Assert.Equal(("FREE", Color.red, FontStyles.Bold), (price.text, price.color, price.fontStyle));
        Assert.Equal(0, item.Find("Image").GetComponent<Image>().color.a);
        // Burned (Color1) is free and unlocks without coins; Raw (Color2) is not, and with no
        // coins it plays no_coins.
        Do("click Burned", "click Raw");
        Assert.Equal(1, PlayerPrefs.GetInt("Color1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Color2"));
        Assert.Equal("no_coins", Find<Buy_Feature>("Lock").animator.state);
        Environment.SetEnvironmentVariable("SHEET_URL", FreeUrl());
        host = new Host();
        // Nothing listens at the new address, so the load fails and the slots keep what the last
        // load saved.
        Assert.Contains("Free items not loaded", Do());
        Assert.Equal("Color1 Face2   ", string.Join(" ", Slots()));
    }

    [Fact]
    public void The_sheet_fills_five_slots_from_the_first_cell_of_each_row()
    {
        SpreadsheetAPI sheet = Find<SpreadsheetAPI>("GSapi");
        // Only the first cell of a row is kept ("Color1,x" gives Color1), the blank row is
        // skipped, and Color6 finds no slot left.
        sheet.url = Serve("Color1,x\n\nFace2\nColor3\nColor4\nColor5\nColor6\n");
        sheet.get_api();
        Assert.Equal("Color1 Face2 Color3 Color4 Color5", string.Join(" ", Slots()));
    }

    static string[] Slots() => Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => PlayerPrefs.GetString("free_item_" + i));

    [Fact]
    public void An_ad_shows_once_loaded()
    {
        // Showing before loading is refused as NOT_READY; after a load the same click shows the
        // ad.
        Assert.Contains("Error showing Ad Unit Interstitial_Android: NOT_READY", Do("click Show Ad"));
        Assert.Contains("ad Interstitial_Android shown", Do("click Load Ad", "click Show Ad"));
    }

    [Fact]
    public void Statistics_arrows_scroll_the_panel()
    {
        // Down scrolls the area to y 1400, and Up brings it back to 0.
        Do("click Statistics", Settled, "click Down");
        Assert.Equal(1400, Find<RectTransform>("Scroll Area").anchoredPosition.y);
        Do("click Up");
        Assert.Equal(0, Find<RectTransform>("Scroll Area").anchoredPosition.y);
    }

    [Fact]
    public void The_version_label_shows_the_application_version()
    {
        Assert.Equal("V" + Application.version, Find<TMP_Text>("Version").text);
    }
}
