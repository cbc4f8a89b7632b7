/*
 * Handles in-game pause and exit. Update freezes or resumes time to follow the pause overlay,
 * unless an upgrade is open or the game has ended, and refreshes the score text on each pause.
 * CloseGame saves and then loads the main screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using DWellTools;


public class GameButtons : MonoBehaviour
{
    public GameObject FullStats;
    public GameObject PauseAura;
    public GameObject BackroundBlack;
    public GameObject chat_manager;
    public TMP_Text survived;
    /// <summary>
    /// Used as a flag: 0 while playing and 1 once CloseGame runs, which stops Update from changing
    /// timeScale.
    /// </summary>
    float did_finish;
    public AudioClip Select;
    public AudioClip Unpause;
    bool IsPaused;

    public void Start(){
        did_finish = 0;
        FullStats.SetActive(false);
        PauseAura.SetActive(false);
    }

    public void Update(){
        // The timeScale test makes each branch run only on a change of state, so the score text is
        // built once per pause.
        if(PauseAura.activeSelf == true && Movement.IsUpgrading == false && Time.timeScale != 0 && did_finish == 0){
            Time.timeScale = 0;
            Get_current_stats();

        }
        else if(PauseAura.activeSelf == false && Movement.IsUpgrading == false && Time.timeScale != 1 && did_finish == 0){
            Time.timeScale = 1;
        }
    }

    public void Get_current_stats(){ 
        string seconds_word;
        string waves_word;
        // The wave count is shown minus one, so the singular word is chosen at 2; for example,
        // waves 2 gives "1 wave", and waves 0 gives "0 waves".
        if(EnemyManager.waves != 2){
            waves_word = "waves";
        }
        else{
            waves_word = "wave";
        }
        if(TimeManager.ActualTime != 1){
            seconds_word = "seconds";
        }
        else{
            seconds_word = "second";
        }
        survived.SetText("Current Score: " + TimeManager.ActualTime.ToString() + " " + seconds_word + 
                        " and " + Mathf.Max(0,EnemyManager.waves - 1).ToString() + " " + waves_word);

    }

    public void ToggleInfo(){
        if(FullStats.activeSelf==false)
            FullStats.SetActive(true);
        else
            FullStats.SetActive(false);
    }

    public void CloseGame(){
        did_finish = 1;
        // The high score is updated only when cheats are off.
        if(Chat.has_permission == false)
            Movement.SetHighScore();
        PlayerData.save_data();
        // Time is restored before loading. The delay scales with animation speed, for example
        // 0.86/3, about 0.29 seconds, at the default.
        Time.timeScale = 1;
        StartCoroutine(BaseButtons.Load("Main Screen", 0.86f/PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void PauseGame(){
    }

}
