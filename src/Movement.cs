using UnityEngine;

public class Movement : MonoBehaviour
{
    public static bool IsUpgrading;
    public static float Damage_aura;
    public static float speed;
    public static float defence;
    public static bool Is_dead;

    /// <summary>
    /// A run beats the record with more waves, or with as many waves and more time.
    /// </summary>
    public static void SetHighScore()
    {
        if(EnemyManager.waves > PlayerPrefs.GetInt("highscore") ||
           (EnemyManager.waves == PlayerPrefs.GetInt("highscore") && TimeManager.ActualTime > PlayerPrefs.GetInt("hightime")))
        {
            PlayerPrefs.SetInt("highscore", EnemyManager.waves);
            PlayerPrefs.SetInt("hightime", TimeManager.ActualTime);
        }
    }
}
