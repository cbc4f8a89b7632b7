/*
 * Each frame formats the stored best time and wave count into the high score label, but only after
 * at least one play; until then the label keeps its existing text.
 */
using UnityEngine;
using TMPro;

public class highscore : MonoBehaviour
{
    public TMP_Text hiscore;
    void Update()
    {
        // The stored wave count is shown minus one, as the in-game score shows it.
        int hiscore_waves = PlayerPrefs.GetInt("highscore");
        int hiscore_time = PlayerPrefs.GetInt("hightime");
        // Missing keys read as 0. The singular forms match the in-game score: "wave" at a stored 2
        // and "second" at 1.
        if(PlayerPrefs.GetInt("plays", 0) > 0){
            string seconds_word;
            string waves_word;
            if(hiscore_waves != 2){
                waves_word = "waves";
            }
            else{
                waves_word = "wave";
            }
            if(hiscore_time != 1){
                seconds_word = "seconds";
            }
            else{
                seconds_word = "second";
            }
            hiscore.SetText("High Score:  " + hiscore_time.ToString() + " " + seconds_word + " and " + Mathf.Max(0,hiscore_waves - 1).ToString() + " " + waves_word);
        }
    }
}
