/*
 * Backs the new-game menu. Button handlers write static choices for speed, quality, map and
 * cheats, and every frame Update moves each selector highlight and map preview to match. Because
 * the choices are static, they persist into later scenes and across returns to this menu, except
 * cheats, which Start turns off. StartGame counts the play and loads the loading scene.
 */
using DWellTools;
using UnityEngine;

public class NewGameButtons : MonoBehaviour
{
    public RectTransform Select_Speed;
    public RectTransform Select_Quality;
    public RectTransform Select_Map;
    public RectTransform Select_Cheats;
    public static bool LowQuality = false;
    /// <summary>
    /// 0 is grass, 1 is snow and 2 is desert, as set by the SelectMap handlers.
    /// </summary>
    public static int map_type = 0;
    /// <summary>
    /// Holds 2, 3 or 4 and defaults to 3, which matches SelectSpeed_medium.
    /// </summary>
    public static float speed = 3;
    public GameObject grass_preview;
    public GameObject snow_preview;
    public GameObject snow_overlay;
    public GameObject desert_preview;

    void Update()
    {   
        //Speed
        if(speed == 2){
            // Speed 2 highlights the right slot, 3 the middle slot widened to 1.4 times, and any
            // other value the left slot.
            Select_Speed.anchoredPosition = new Vector3(70,-50,0);
            Select_Speed.localScale = new Vector3(1,1,1);
        }
        else if(speed == 3){
            Select_Speed.anchoredPosition = new Vector3(-10,-50,0);
            Select_Speed.localScale = new Vector3(1.4f,1,1);
        }
        else{
            Select_Speed.anchoredPosition = new Vector3(-90,-50,0);
            Select_Speed.localScale = new Vector3(1,1,1);
        }

        //Quality
        if(LowQuality == false){
            Select_Quality.anchoredPosition = new Vector3(-10,-50,0);
        }
        else{
            Select_Quality.anchoredPosition = new Vector3(-90,-50,0);
        }

        //Map 
        if(map_type == 1){
            // Snow is shown with its extra overlay. Values outside 0 to 2 leave the previews and
            // highlight as they were.
            Select_Map.anchoredPosition = new Vector3(70,-50,0);
            grass_preview.SetActive(false);
            desert_preview.SetActive(false);
            snow_preview.SetActive(true);
            snow_overlay.SetActive(true);
        }
        else if(map_type == 2){
            grass_preview.SetActive(false);
            snow_preview.SetActive(false);
            snow_overlay.SetActive(false);
            desert_preview.SetActive(true);
            Select_Map.anchoredPosition = new Vector3(-10,-50,0);
        }
        else if(map_type == 0){
            grass_preview.SetActive(true);
            desert_preview.SetActive(false);
            snow_preview.SetActive(false);
            snow_overlay.SetActive(false);
            Select_Map.anchoredPosition = new Vector3(-90,-50,0);
        }

        //Cheats
        if(Chat.has_permission == true){
            Select_Cheats.anchoredPosition = new Vector3(-10,-50,0);

            Color feedback_col;
            // The warning is written only when it differs from the current text and no hover tip
            // is showing. A tooltip therefore takes precedence, and the text is not rewritten
            // every frame.
            if(ColorUtility.TryParseHtmlString("#FE6F5D", out feedback_col) && Feedback.check_feedback() != "You can NOT collect coins or get a new high score with Cheats on." && Feedback.hover == 0){ 
                Feedback.set_feedback("You can NOT collect coins or get a new high score with Cheats on.", feedback_col); 
            }
        }
        else{
            Select_Cheats.anchoredPosition = new Vector3(-90,-50,0);
            // With cheats off, leftover text is cleared once nothing is hovered, which also
            // removes the cheat warning.
            if(Feedback.check_feedback() != "" && Feedback.hover == 0){ 
                Feedback.set_feedback("", Color.white); 
            }
        }
    }

    void Start()
    {
        // Every visit to this menu starts with cheats off.
        Chat.has_permission = false;
    }
    public void StartGame(){
        // The play count gates the display of the saved high score.
        PlayerPrefs.SetInt("plays", PlayerPrefs.GetInt("plays", 0) + 1);
        Upgrading.Reset_Abilities();
        StartCoroutine(BaseButtons.Load("Loading", 0.86f/PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void SelectMap_Grass(){
        map_type = 0;
    }

    public void SelectMap_Desert(){
        map_type = 2;
    }

    public void SelectMap_Snow(){
        map_type = 1;
    }

    //Quality
    public void SelectQuality_high(){
        LowQuality = false;
    }

    public void SelectQuality_low(){
        LowQuality = true;
    }

    //Speed
    public void SelectSpeed_fast(){
        // Each speed is paired with a wave time: fast 20, medium 30 and slow 40.
        EnemyManager.wavetimes = 20;
        speed = 2;
    }

    public void SelectSpeed_medium(){
        EnemyManager.wavetimes = 30;
        speed = 3;
    }
    
    public void SelectSpeed_slow(){
        EnemyManager.wavetimes = 40;
        speed = 4;
    }

    //CHEATS
    public void Activate_cheats(){
        Chat.has_permission = true;
    }
    public void DeActivate_cheats(){
        Chat.has_permission = false;
    }
}
