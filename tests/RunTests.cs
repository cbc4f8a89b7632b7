/*
 * Plays the game end to end through scripted input: Do takes steps such as click, hover, leave,
 * key, type and wait, and several asserts search the text it returns. Play walks from the Main
 * Screen through the chosen options to Start. Count and Find inspect the running objects. The
 * tests change static fields on game classes, and those fields outlive a single test, so Dispose
 * puts them back before the base teardown.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class RunTests : HostTest
{
    /// <summary>From the Main Screen through the gameplay options into the arena.</summary>
    void Play(params string[] choices)
    {
        // Settled follows the two clicks that change screens, Play and Start. The option clicks in
        // between pass no extra step.
        Do("click Play", Settled);
        foreach (string choice in choices)
            Do("click " + choice);
        Do("click Start", Settled);
    }

    /// <summary>
    /// Only active instantiated copies match, since the name must be the prefab name plus
    /// "(Clone)". For example, Count("apple") counts active "apple(Clone)" objects and skips
    /// inactive ones.
    /// </summary>
    static int Count(params string[] prefabs) => Engine.Objects.Count(g => g.activeInHierarchy && prefabs.Any(p => g.name == p + "(Clone)"));

    /// <summary>
    /// Each value here is the one the other tests expect before any option is clicked, such as
    /// speed 3 and wavetimes 30, which the Fast option changes to 2 and 20. Without the reset, a
    /// later test would inherit the previous run's map, cheats or effects.
    /// </summary>
    public override void Dispose()
    {
        Chat.has_permission = false;
        NewGameButtons.map_type = 0;
        NewGameButtons.LowQuality = false;
        NewGameButtons.speed = 3;
        EnemyManager.wavetimes = 30;
        Upgrading.Reset_Abilities();
        Movement.Is_dead = false;
        Movement.Damage_aura = 0;
        EffectManager.Slowness_time = EffectManager.Stun_time = EffectManager.Freezing_time = 0;
        base.Dispose();
    }

    [Fact]
    public void Options_show_on_their_markers_and_Start_counts_the_play()
    {
        Do("click Play", Settled, "click Snow", "click Low", "click Fast", "click Cheats On");
        // Snow gives map_type 1, Low sets LowQuality, Fast sets wavetimes 20 and speed 2, and
        // Cheats On grants chat permission.
        Assert.Equal((1, true, 20f, 2f, true), (NewGameButtons.map_type, NewGameButtons.LowQuality, EnemyManager.wavetimes, NewGameButtons.speed, Chat.has_permission));
        NewGameButtons options = Find<NewGameButtons>("Options");
        // Each selection marker moves to the anchored position of the button chosen in its group.
        Assert.Equal(new Vector2(70, -50), options.Select_Speed.anchoredPosition);
        Assert.Equal(new Vector2(-90, -50), options.Select_Quality.anchoredPosition);
        Assert.Equal(new Vector2(70, -50), options.Select_Map.anchoredPosition);
        Assert.Equal(new Vector2(-10, -50), options.Select_Cheats.anchoredPosition);
        Assert.Equal((true, true, false, false), (options.snow_preview.activeSelf, options.snow_overlay.activeSelf, options.grass_preview.activeSelf, options.desert_preview.activeSelf));
        TMP_Text feedback = Find<TMP_Text>("Feedback");
        Assert.Equal("You can NOT collect coins or get a new high score with Cheats on.", feedback.text);
        // Hovering replaces the feedback with the button's own tip. Leaving brings back the
        // earlier cheats warning.
        Do("hover Low", "wait 0.1");
        Assert.Equal("Fewer effects, for slower machines.", feedback.text);
        Do("leave Low", "wait 0.05");
        Assert.StartsWith("You can NOT", feedback.text);
        Do("click Start", Settled);
        // The plays counter starts from the cleared prefs, so one Start reads as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("plays"));
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void The_grass_arena_holds_its_pieces_and_grows_an_apple_each_wave()
    {
        Play("Grass", "Fast");
        // The grass layout gives exact piece counts for these prefabs, and the next lines hold the
        // same for stones, barrels, torches, leaves and the egg.
        Assert.Equal(2301, Count("grass1", "grass2", "grass3", "grass4", "smallgrass1", "smallgrass2", "smallgrass3"));
        // The clustered placement gives up on an occupied cell, so a few mushrooms may be missing.
        Assert.InRange(Count("mushroom1", "mushroom2", "mushroom3", "mushroom4"), 210, 221);
        Assert.Equal((181, 73, 21, 26, 1), (Count("stone1", "stone2", "stone3", "stone4"), Count("barrel", "barrel2"), Count("torch"), Count("leaf1", "leaf2"), Count("egg1")));
        Assert.Equal(0, Count("ice1", "ice2", "ice3", "cactus1"));
        // Fifteen apples sit at z 10 when the map is built.
        Assert.Equal(15, Engine.Objects.Count(g => g.name == "apple(Clone)" && g.transform.position.z == 10));
        int apples = Count("apple");
        // Fast set wavetimes to 20, so a 20-second wait spans one wave and should add exactly one
        // apple.
        Do("wait 20");
        Assert.Equal(apples + 1, Count("apple"));
        NdMapGenerator map = Find<NdMapGenerator>("Map");
        Assert.Same(map.shader_grass, Find<Volume>("Map").profile);
        Assert.True(map.Default_Particles.gameObject.activeSelf);
        Assert.False(map.Snow_Particles.gameObject.activeSelf);
    }

    [Fact]
    public void A_second_map_leaves_only_its_own_marks()
    {
        Play();
        // Decorations is a static array that the second map fills again, so the first grid is
        // copied. Without the copy, both variables would name the same array.
        int[,] first = (int[,])NdMapGenerator.Decorations.Clone();
        Do("key Escape", "wait 0.1", "click Exit", Settled);
        Play();
        int[,] second = NdMapGenerator.Decorations;
        int kept = 0, marks = 0;
        // The 2005 by 2005 grid is scanned cell by cell. The product adds to kept only where both
        // maps hold a nonzero mark.
        for (int x = 0; x < 2005; x++)
            for (int y = 0; y < 2005; y++)
                (kept, marks) = (kept + first[x, y] * second[x, y], marks + second[x, y]);
        // A few cells fall where the first map had marks by chance.
        Assert.InRange(kept, 0, marks / 4);
    }

    [Fact]
    public void The_snow_arena_has_ice_and_snowflakes_and_freezes()
    {
        Play("Snow");
        // On snow there are 2001 ice pieces, 301 snowflakes and no grass or leaves.
        Assert.Equal((2001, 301, 0), (Count("ice1", "ice2", "ice3"), Count("snowflake1", "snowflake2", "snowflake3", "snowflake4", "snowflake5"), Count("grass1", "leaf1")));
        // Entering the snow arena starts a freeze, which shows both the freeze object and its
        // icon.
        Assert.True(EffectManager.Freezing_time > 0);
        EffectManager effects = Find<EffectManager>("Managers");
        Assert.True(effects.freeze.activeSelf && effects.Freeze_Icon.activeSelf);
        NdMapGenerator map = Find<NdMapGenerator>("Map");
        Assert.Same(map.shader_ice, Find<Volume>("Map").profile);
        Assert.True(map.Snow_Particles.gameObject.activeSelf && map.snow_trail.gameObject.activeSelf);
    }

    [Fact]
    public void The_desert_arena_drops_overlapping_oases()
    {
        Play("Desert");
        // The desert has 441 cacti and 2201 dunes, and none of the stones, barrels or apples the
        // grass map uses.
        Assert.Equal((441, 2201, 0), (Count("cactus1"), Count("dune1", "dune2", "dune3"), Count("stone1", "barrel", "apple")));
        Vector3[] oases = Engine.Objects.Where(g => g.name == "oasis(Clone)" && g.activeInHierarchy).Select(g => g.transform.position).ToArray();
        foreach (Vector3 a in oases)
            Assert.Single(oases, b => System.Math.Abs(a.x - b.x) < 12 && System.Math.Abs(a.y - b.y) < 8);
        NdMapGenerator map = Find<NdMapGenerator>("Map");
        // Of these three copies, only one is still counted after the wait, and the returned text
        // reports a destruction.
        Object.Instantiate(map.oasis, new Vector3(190, 75, 0), Quaternion.identity);
        Object.Instantiate(map.oasis, new Vector3(192, 75, 0), Quaternion.identity);
        Object.Instantiate(map.oasis, new Vector3(190, -75, 0), Quaternion.identity);
        Assert.Contains("Destroyed", Do("wait 0.05"));
        Assert.Equal(oases.Length + 1, Count("oasis"));
        // This changes the prefab itself, so both copies below get an x scale of -0.5. Although
        // they are only 7 apart in x, both survive and the count rises by two.
        map.oasis.transform.localScale = new Vector3(-0.5f, 0.5f, 1);
        Object.Instantiate(map.oasis, new Vector3(190, 50, 0), Quaternion.identity);
        Object.Instantiate(map.oasis, new Vector3(197, 50, 0), Quaternion.identity);
        Do("wait 0.05");
        Assert.Equal(oases.Length + 3, Count("oasis"));
        Assert.True(map.Desert_Particles.gameObject.activeSelf);
        Assert.Same(map.shader_desert, Find<Volume>("Map").profile);
    }

    [Fact]
    public void Chat_shows_messages_and_without_cheats_only_the_short_help()
    {
        Play();
        // T focuses the chat input, so the typed text lands there.
        Do("key T");
        Assert.True(Find<TMP_InputField>("Input").isFocused);
        Assert.Contains("Chat Text: * hello", Do("type hello", "key Return"));
        Assert.Contains("Chat Text: * Type /help for help\n* Type /restart to restart game with same settings\n* Type / for commands\n* Press 'T'", Do("type /help", "key Return"));
        // Without cheats, /spawn is refused as an invalid command and no tofu appears.
        Assert.Contains("Chat Text: ! Invalid command", Do("type /spawn tofu 3", "key Return", "wait 0.1"));
        Assert.Equal(0, Count("Tofu"));
        // The message appeared about 0.1 s earlier, so it is still shown at 14.6 s. By 15.6 s it
        // has been replaced by a single space.
        Do("wait 14.5");
        Assert.Equal("! Invalid command", Find<TMP_Text>("Chat Text").text);
        Do("wait 1");
        Assert.Equal(" ", Find<TMP_Text>("Chat Text").text);
        Do("key Escape");
        Assert.Null(GameObject.Find("Chat Panel"));
    }

    [Fact]
    public void Chat_commands_with_cheats_spawn_teleport_give_god_mode_coins_and_restart()
    {
        Play("Cheats On");
        Transform player = GameObject.Find("player").transform;
        // Slash opens the chat, and the typed text lacks the leading slash, yet the spawn still
        // runs.
        Do("key Slash", "type spawn tofu 3", "key Return", "wait 0.2");
        GameObject[] tofu = Engine.Objects.Where(g => g.name == "Tofu(Clone)" && g.activeInHierarchy).ToArray();
        Assert.Equal(3, tofu.Length);
        // Every tofu appears roughly 3 units above the player, within 2.6 to 3.4.
        Assert.All(tofu, t => Assert.InRange(t.transform.position.y - player.position.y, 2.6f, 3.4f));
        string Say(string command) => Do("type " + command, "key Return", "wait 0.05");
        // 511 is the largest count /spawn accepts.
        Assert.Contains("! Too many entities. 511 is the limit", Say("/spawn tofu 512"));
        Assert.Contains("! Invalid arguments", Say("/spawn dragon 2"));
        Say("/tp 3 4");
        Assert.Equal((3f, 4f), (player.position.x, player.position.y));
        Assert.Contains("! Out of bounds", Say("/tp 500 0"));
        Say("/god true");
        // God mode sets speed 13 and defence 500. Turning it off gives back 5 and 0.
        Assert.Equal((13f, 500f), (Movement.speed, Movement.defence));
        Say("/god false");
        Assert.Equal((5f, 0f), (Movement.speed, Movement.defence));
        Animator coins = Find<Animator>("Coins");
        Say("/coins give 50");
        // Giving coins plays CoinUp. Setting 20 after holding 50 plays CoinDown, and so does
        // deleting all coins.
        Assert.Equal((50, "CoinUp"), (PlayerPrefs.GetInt("Coins"), coins.state));
        Assert.Contains("Coins: 20 coins", Say("/coins set 20"));
        Assert.Equal("CoinDown", coins.state);
        Say("/coins give 5");
        Say("/coins delete all");
        Assert.Equal((0, "CoinDown"), (PlayerPrefs.GetInt("Coins"), coins.state));
        Movement.speed = 40;
        // /restart reloads through the Loading scene and puts the speed set just above back to 5.
        Assert.Contains("scene Loading", Say("/restart"));
        Assert.Equal(5f, Movement.speed);
    }

    [Fact]
    public void Pause_shows_the_score_and_Exit_keeps_the_record()
    {
        Play();
        Do("wait 3", "key Escape", "wait 0.1");
        // Escape pauses by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.InRange(TimeManager.ActualTime, 3, 4);
        Assert.Equal("Current Score: " + TimeManager.ActualTime + " seconds and 0 waves", Find<TMP_Text>("Score").text);
        int time = TimeManager.ActualTime;
        // The two seconds waited while paused must not add to ActualTime.
        Do("wait 2", "click Info");
        Assert.Equal(time, TimeManager.ActualTime);
        Assert.NotNull(GameObject.Find("Stats Panel"));
        // The second Info click hides the stats panel, and Escape resumes the game. After 1.1 s
        // more, ActualTime has grown by exactly one whole second.
        Do("click Info", "key Escape", "wait 1.1");
        Assert.Null(GameObject.Find("Stats Panel"));
        Assert.Equal((1f, time + 1), (Time.timeScale, TimeManager.ActualTime));
        Do("key Escape", "wait 0.1");
        string score = Find<TMP_Text>("Score").text;
        Do("click Exit", Settled);
        Assert.Equal("Main Screen", Scene);
        // Exiting stores the record both in prefs and in playerdata.json.
        Assert.Equal((1, time + 1), (PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime")));
        Assert.Contains("\"high_score\": 1", File.ReadAllText(Path.Combine(dir, "playerdata.json")));
        // The High Score text on the Main Screen repeats the pause score, with the prefix swapped
        // for "High Score:" followed by two spaces.
        Assert.Equal(score.Replace("Current Score: ", "High Score:  "), Find<TMP_Text>("High Score").text);
    }

    [Fact]
    public void Hovered_buttons_grow_while_paused_and_shrink_back()
    {
        Play();
        // The button grows while timeScale is 0, so its growth does not advance with scaled time.
        // After 0.05 s it is partway, between 1.01 and 1.09.
        Do("key Escape", "hover Exit", "wait 0.05");
        Assert.Equal(0, Time.timeScale);
        Transform exit = GameObject.Find("Exit").transform;
        Assert.InRange(exit.localScale.x, 1.01f, 1.09f);
        Do("wait 0.1");
        // By 0.15 s the scale has reached 1.1 and stays there.
        Assert.Equal((1.1f, 1.1f), (exit.localScale.x, exit.localScale.y));
        Do("leave Exit", "wait 0.2");
        Assert.Equal((1f, 1f), (exit.localScale.x, exit.localScale.y));
    }

    [Fact]
    public void With_cheats_a_finished_run_keeps_no_record()
    {
        Play("Cheats On");
        Do("wait 2", "key Escape", "wait 0.1", "click Exit", Settled);
        Assert.Equal("Main Screen", Scene);
        // A run with cheats leaves both record prefs at the cleared value 0.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime")));
    }

    [Fact]
    public void A_record_needs_more_waves_or_as_many_in_more_time()
    {
        PlayerPrefs.SetInt("highscore", 3);
        PlayerPrefs.SetInt("hightime", 100);
        (EnemyManager.waves, TimeManager.ActualTime) = (2, 500);
        // Starting from 3 waves in 100 s, 2 waves is fewer, so this call keeps the record whatever
        // the time. Equal waves in equal time also change nothing.
        Movement.SetHighScore();
        (EnemyManager.waves, TimeManager.ActualTime) = (3, 100);
        Movement.SetHighScore();
        Assert.Equal((3, 100), (PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime")));
        (EnemyManager.waves, TimeManager.ActualTime) = (3, 101);
        // With 3 waves, 101 s beats 100 s. Four waves beat 3 even in only 10 s.
        Movement.SetHighScore();
        Assert.Equal((3, 101), (PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime")));
        (EnemyManager.waves, TimeManager.ActualTime) = (4, 10);
        Movement.SetHighScore();
        Assert.Equal((4, 10), (PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime")));
    }

    [Fact]
    public void Slowness_and_stun_show_until_their_time_runs_out_and_the_aura_fades()
    {
        Play();
        EffectManager effects = Find<EffectManager>("Managers");
        EffectManager.Slowness_time = 1;
        EffectManager.Stun_time = 1;
        Movement.Damage_aura = 100;
        // A quarter second in, both effects are active. Slowness turns the trail green, at rate 50
        // and lifetime 0.5, and stops the dash trail. Stun particles run at rate 12.
        Do("wait 0.25");
        Assert.True(effects.Slowness_Icon.activeSelf && effects.Stun_Icon.activeSelf);
        ColorUtility.TryParseHtmlString("#44823f", out Color green);
        Assert.Equal((50f, green, 0.5f, 0f), (effects.trail.emission.rateOverTime.constant, effects.trail.main.startColor.color, effects.trail.main.startLifetime.constant, effects.dash_trail.emission.rateOverTime.constant));
        Assert.Equal(12f, effects.stun_pe.emission.rateOverTime.constant);
        Assert.InRange(Find<SpriteRenderer>("Aura").color.a, 0.9f, 1f);
        // At about 1.45 s both one-second effects have ended, and the trails return to rate 8 and
        // lifetime 0.22.
        Do("wait 1.2");
        Assert.False(effects.Slowness_Icon.activeSelf || effects.Stun_Icon.activeSelf);
        Assert.Equal((8f, 0.22f, 8f, 0f), (effects.trail.emission.rateOverTime.constant, effects.trail.main.startLifetime.constant, effects.dash_trail.emission.rateOverTime.constant, effects.stun_pe.emission.rateOverTime.constant));
        // The aura fades slowly: it is faint at about 7.45 s and fully gone by about 8.45 s.
        Do("wait 6");
        Assert.InRange(Find<SpriteRenderer>("Aura").color.a, 0.01f, 0.3f);
        Do("wait 1");
        Assert.Equal(0f, Find<SpriteRenderer>("Aura").color.a);
    }

    [Fact]
    public void Death_removes_the_hud_and_low_quality_hides_the_light_effects()
    {
        Play("Low");
        // GameObject.Find only returns active objects, so the hidden Light Effects object is
        // looked up in Engine.Objects.
        Assert.False(Engine.Objects.Single(g => g.name == "Light Effects").activeSelf);
        Assert.NotNull(GameObject.Find("Hud"));
        // The HUD reacts to the static death flag within 0.05 s.
        Movement.Is_dead = true;
        Do("wait 0.05");
        Assert.Null(GameObject.Find("Hud"));
    }
}
