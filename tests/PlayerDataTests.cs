/*
 * Checks that PlayerData.save_data writes the progress held in PlayerPrefs to playerdata.json
 * under dir, and that load_data restores it from there, including when the saved colour list has a
 * length the game does not expect.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerDataTests : GameTest
{
    [Fact]
    public void Progress_survives_save_and_load()
    {
        PlayerPrefs.SetInt("Coins", 120);
        PlayerPrefs.SetInt("highscore", 4);
        PlayerPrefs.SetInt("Color2", 1);
        PlayerPrefs.SetInt("Face2", 1);
        PlayerData.save_data();
        // Clearing every pref means each value read below can only have come from the file written
        // by save_data.
        PlayerPrefs.DeleteAll();
        PlayerData.load_data();
        Assert.Equal(120, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Color2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Color1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Face2"));
    }

    [Fact]
    public void A_save_with_another_number_of_colours_loads_every_colour_locked()
    {
        PlayerPrefs.SetInt("Face2", 1);
        PlayerData.save_data();
        string path = Path.Combine(dir, "playerdata.json");
        PlayerData.PData saved = JsonUtility.FromJson<PlayerData.PData>(File.ReadAllText(path));
        saved.col = new[] { new PlayerData.Colors { unlocked = 1 }, new PlayerData.Colors { unlocked = 1 } };
        File.WriteAllText(path, JsonUtility.ToJson(saved, true));
        // This is set before loading so that the zero asserted below shows load_data overwrote it,
        // not that it was simply never set.
        PlayerPrefs.SetInt("Color1", 1);
        PlayerData.load_data();
        for (int i = 0; i <= 28; i++)
            Assert.Equal(0, PlayerPrefs.GetInt("Color" + i));
        Assert.Equal(1, PlayerPrefs.GetInt("Face2"));
    }
}
