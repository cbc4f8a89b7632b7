/*
 * Persists progress as pretty-printed JSON in playerdata.json under the persistent data path,
 * mirroring the PlayerPrefs keys Coins, highscore, Color0 to Color28 and Face0 to Face9. load_data
 * copies the file into those keys and does nothing when the file is absent. save_data reads the
 * keys back and overwrites the file. Start loads on every scene start, so unsaved preference
 * changes are replaced by the file's values.
 */
using UnityEngine;
using System.IO;

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// This is the root object of the file. The Serializable attribute lets JsonUtility read and
    /// write it along with its nested arrays.
    /// </summary>
    [System.Serializable]

    public class PData
    {
        public int money;
        public int high_score;
        public Colors[] col;
        public Faces[] fac;
    }
    [System.Serializable]

    public class Colors
    {
        public int unlocked;
    }
    [System.Serializable]

    public class Faces
    {
        public int unlocked;
    }

    /// <summary>
    /// There is one preference key per color (29) and per face (10). Their counts set the array
    /// lengths written to and expected in the file.
    /// </summary>
    static string[] colors = new string[] { "Color0", "Color1", "Color2", "Color3", "Color4", "Color5", "Color6", "Color7", "Color8", "Color9", "Color10", "Color11", "Color12","Color13","Color14","Color15","Color16","Color17","Color18","Color19","Color20","Color21","Color22","Color23","Color24","Color25","Color26","Color27","Color28"};
    static string[] faces = new string[] { "Face0", "Face1", "Face2", "Face3", "Face4", "Face5", "Face6", "Face7", "Face8", "Face9" };
    /// <summary>
    /// These arrays are reused between calls to save_data, which refills every entry before
    /// writing.
    /// </summary>
    static Colors[] color_values = new Colors[colors.Length];
    static Faces[] face_values = new Faces[faces.Length];

    // Start is called before the first frame update
    public void Start()
    {
        load_data();
    }
    public static void load_data()
    {
        string path = Path.Combine(Application.persistentDataPath, "playerdata.json");
        if (File.Exists(path))
        {
            string data_from_json = File.ReadAllText(path);

            PData data = JsonUtility.FromJson<PData>(data_from_json);

            Debug.Log("Loaded Data from json");
            PlayerPrefs.SetInt("Coins", data.money);
            PlayerPrefs.SetInt("highscore", data.high_score);

            // A missing array, or one of another length, is replaced with empty entries, so every
            // unlock of that kind loads as 0. For example, a file with 20 colors resets all 29
            // color keys to 0.
            if (data.col == null || data.col.Length != colors.Length)
            {
                data.col = new Colors[colors.Length];
            }

            if (data.fac == null || data.fac.Length != faces.Length)
            {
                data.fac = new Faces[faces.Length];
            }
            for (int i = 0; i < colors.Length; i++)
            {
                // Null entries become default objects with unlocked 0 before they are copied to
                // the preferences.
                if (data.col[i] == null)
                {
                    data.col[i] = new Colors();
                }
                PlayerPrefs.SetInt(colors[i], data.col[i].unlocked);
            }
            for (int i = 0; i < faces.Length; i++)
            {
                if (data.fac[i] == null)
                {
                    data.fac[i] = new Faces();
                }
                PlayerPrefs.SetInt(faces[i], data.fac[i].unlocked);
            }
        }
    }
    public static void save_data()
    {
        if(color_values == null || color_values.Length != colors.Length)
        {
            color_values = new Colors[colors.Length];
        }
        if(face_values == null || face_values.Length != faces.Length)
        {
            face_values = new Faces[faces.Length];
        }
        for (int i = 0; i < colors.Length; i++)
        {
            if (color_values[i] == null)
            {
                color_values[i] = new Colors();
            }
            // Keys that were never set count as 0.
            color_values[i].unlocked = PlayerPrefs.GetInt(colors[i], 0);
        }
        for (int i = 0; i < faces.Length; i++)
        {
            if (face_values[i] == null)
            {
                face_values[i] = new Faces();
            }
            face_values[i].unlocked = PlayerPrefs.GetInt(faces[i], 0);
        }

        PData p = new PData
        {
            money = PlayerPrefs.GetInt("Coins"),
            high_score = PlayerPrefs.GetInt("highscore"),
            col = color_values,
            fac = face_values
        };
        Debug.Log("Saved Data to json");

        string save_to_json = JsonUtility.ToJson(p, true);

        string path = Path.Combine(Application.persistentDataPath, "playerdata.json");
        File.WriteAllText(path, save_to_json);
    }
}
