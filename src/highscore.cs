using UnityEngine;
using TMPro;

public class highscore : MonoBehaviour
{
    public TMP_Text hiscore;
    void Update()
    {
        // The stored wave count is shown minus one, as the in-game score shows it.
        int highscore = PlayerPrefs.GetInt("highscore");
        int hiscore_time = PlayerPrefs.GetInt("hightime");
        // Nothing is written until at least one game has been started.
        if(PlayerPrefs.GetInt("plays", 0) > 0){
            string str1 = string.Empty;
            string str2 = string.Empty;
            if(highscore != 2){
                str2 = "waves";
            }
            else{
                str2 = "wave";
            }
            if(hiscore_time != 1){
                str1 = "seconds";
            }
            else{
                str1 = "second";
            }
            hiscore.SetText("High Score:  " + hiscore_time.ToString() + " " + str1 + " and " + Mathf.Max(0,highscore - 1).ToString() + " " + str2);
        }
    }
}
