/*
 * Navigates between menu scenes. Each public Load method calls DisableButtons, then starts the
 * static Load coroutine, which fades out with Crossfade and loads the named scene afterwards.
 * Start fades in and holds Escape back for the fade length, and Update maps Escape in build
 * indices 3 to 7 to a back target. Last_scene is set by LoadCustomizer and LoadPatchNotes, and is
 * read only when leaving scene 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaseButtons : MonoBehaviour
{
    /// <summary>
    /// Stays false until the fade-in has had its full time, so Escape cannot start a transition
    /// earlier.
    /// </summary>
    private bool can_escape;
    public static string Last_scene;
    // Update is called once per frame
    public void Update()
    {
        // Indices 3, 4 and 6 go to LoadMainScreen. Index 5 does too, unless a dialog blocks it,
        // and index 7 goes to Settings.
        if(Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetActiveScene().buildIndex == 3 && can_escape) //if in customizer
        {
            LoadMainScreen();
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetActiveScene().buildIndex == 4 && can_escape) // if in patch notes
        {
            LoadMainScreen();
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetActiveScene().buildIndex == 5 && can_escape) // in settings
        {
            // An open dialog whose close_esc is 1 takes this Escape press itself, so the scene is
            // left only when no such dialog is showing.
            Confirmation[] confirmations = GameObject.FindObjectsOfType<Confirmation>(); //if there is no confirmation is open
            bool ready = true;
            foreach(Confirmation c in confirmations)
            {
                if(c.confirm_screen != null && c.confirm_screen.activeSelf && c.close_esc == 1)
                {
                    ready = false;
                    break;
                }
            }
            if(ready)
            {
                LoadMainScreen();
            }
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetActiveScene().buildIndex == 6 && can_escape) // in stats
        {
            LoadMainScreen();
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetActiveScene().buildIndex == 7 && can_escape) // in gameplay features
        {
            LoadSettings();
        }
    }
    IEnumerator Start()
    {
        can_escape = false;
        if(SceneManager.GetActiveScene().buildIndex == 0)
        {
            GameObject.Find("GSapi").GetComponent<SpreadsheetAPI>().get_api();
        }
        Crossfade.FadeIn();
        // This is the fade length used throughout this class: 0.86 divided by the saved animation
        // speed, about 0.29 seconds at the default speed of 3.
        yield return new WaitForSeconds(0.86f / PlayerPrefs.GetFloat("animation_speed", 3f));
        can_escape = true;
    }
    public static IEnumerator Load(string name, float time)
    {
        Crossfade.FadeOut();
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(name);
    }
    /// <summary>
    /// Stops the object named Exit and its first child's text from taking pointer hits, so it
    /// cannot be pressed again during the fade.
    /// </summary>
    public void DisableButtons()
    {
        GameObject b = GameObject.Find("Exit");
        if(b != null && b.GetComponent<Image>() != null)
        {
            b.GetComponent<Image>().raycastTarget = false;
            Transform label = b.transform.GetChild(0);
            if(label != null)
            {
                label.GetComponent<TMPro.TMP_Text>().raycastTarget = false;
            }
        }
    }
    public void LoadMainScreen()
    {
        // Leaving scene 4 returns to Last_scene without saving. Leaving any other scene saves
        // player data and calls Upgrading.Reset_Abilities before loading Main Screen.
        if(SceneManager.GetActiveScene().buildIndex == 4)
        {
            DisableButtons();
            StartCoroutine(Load(Last_scene, 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));  
        }
        else
        {
            PlayerData.save_data();
            DisableButtons();
            Upgrading.Reset_Abilities();
            StartCoroutine(Load("Main Screen", 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));
        }  
    }
    public void LoadCustomizer()
    {
        Last_scene = SceneManager.GetActiveScene().name;
        DisableButtons();
        StartCoroutine(Load("Customize", 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));
    }
    public void LoadPatchNotes()
    {
        Last_scene = SceneManager.GetActiveScene().name;
        DisableButtons();
        StartCoroutine(Load("Patch_notes", 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));
    }
    public void LoadGameSettings()
    {
        DisableButtons();
        Upgrading.Reset_Abilities();
        StartCoroutine(Load("NewGame", 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));
    }
    public void LoadSettings()
    {
        DisableButtons();
        StartCoroutine(Load("Settings", 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));
    }
    public void LoadStats()
    {
        DisableButtons();
        StartCoroutine(Load("Statistics", 0.86f / PlayerPrefs.GetFloat("animation_speed", 3f)));
    }

    IEnumerator exit_transition()
    {
        yield return new WaitForSeconds(0.86f / PlayerPrefs.GetFloat("animation_speed", 3f));
        Application.Quit();
    }
    public void ExitGame()
    {
        Crossfade.FadeOut();
        StartCoroutine(exit_transition());
    }
    public void OpenItch()
    {
        Application.OpenURL("https://example-developer.itch.example/mallow-rush-the-pixel-bandit");
    }
    public void OpenDiscord()
    {
        
    }
    public void OpenGitHubProject()
    {
        Application.OpenURL("https://github.com/example-developer/ThePixelBanditExe");
    }
    public void OpenGitHubProfile()
    {
        Application.OpenURL("https://github.com/example-developer");
    }
    public void ResetALL()
    {
        // Saving right after clearing writes the cleared values into the JSON file, so the
        // load_data that follows, and later starts, cannot restore the old progress. The reload
        // lets every script read the cleared state.
        PlayerPrefs.DeleteAll();
        Upgrading.Reset_Abilities();
        PlayerData.save_data();
        PlayerData.load_data();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
