/*
 * Runs an in-game chat line with slash commands. Update mirrors whether the chat panel is open
 * into the static is_active flag, which Confirmation reads. It opens the panel on T or slash and
 * closes it on Escape unless the pause panel is visible. On Return it either echoes plain text or
 * starts check_commands. Replies go to chat_text, and the self-restarting Reset_text coroutine
 * blanks that line once remaining_time counts down to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
    public GameObject chat_manager;
    public GameObject PauseItself;

    public TMP_InputField chat;
    public TMP_Text chat_text;

    public GameObject Tofu;
    public GameObject Bocolui;
    public GameObject Carrot;

    public GameObject small_xp;
    public GameObject big_xp;
    public GameObject very_big_xp;

    public GameObject ricky;
    public GameObject rice;
    public GameObject aloe;

    private GameObject player;
    private Vector3 player_pos;
    private Quaternion player_rot;

    public float remaining_time;
    /// <summary>
    /// Holds 1 while the chat panel is open and 0 otherwise, rewritten every frame in Update.
    /// </summary>
    public static float is_active;

    /// <summary>
    /// Holds the words of the last command, split on spaces with empty entries dropped.
    /// </summary>
    private string[] argument;
    private int nr;

    private bool godmode;

    /// <summary>
    /// Gates every command except /restart and the short help text.
    /// </summary>
    public static bool has_permission;

    void Start()
    {
        is_active = 0;
        StartCoroutine(Reset_text());
        remaining_time = 0;
        player = GameObject.Find("player");
    }
 
    /// <summary>
    /// Picks a spawn point 3 units above the player with up to 0.4 units of random offset on x and
    /// y, and copies the player's rotation.
    /// </summary>
    void Get_pos()
    {
        player_pos = player.transform.position;
        player_pos.y = player_pos.y + 3.0f;
        player_pos.y += Random.Range(-0.4f, 0.4f);
        player_pos.x += Random.Range(-0.4f, 0.4f);
        player_rot = player.transform.rotation;
    }
    /// <summary>
    /// Restarts itself forever. Every half second it subtracts 0.5 and clears the line on reaching
    /// exactly 0, so a reply (15) clears after 30 steps, about 15 seconds, and plain text (8) after
    /// about 8. The value then keeps falling below zero, so each message is cleared once.
    /// </summary>
    IEnumerator Reset_text()
    {
        remaining_time = remaining_time - 0.5f;
        yield return new WaitForSeconds(0.5f);
        if (remaining_time == 0)
        {
            chat_text.SetText(" ");
        }
        StartCoroutine(Reset_text());
    }
    void Show_reply(string reply)
    {
        chat_text.SetText("! " + reply);
    }
    void Update()
    {
        if(!chat_manager.activeSelf)
        {
            is_active = 0;
        }
        else
        {
            is_active = 1;
        }
        // Text reaching check_commands always starts with '/', so argument[0] exists there.
        // Replies are written before the coroutine's first wait, so they appear this frame.
        if (chat.text != "" && Input.GetKeyDown(KeyCode.Return) && chat_manager.activeSelf)
        {
            if (chat.text[0] == '/')
            {
                StartCoroutine(check_commands(chat.text));   
                remaining_time = 15;


            }
            else
            {
                chat_text.SetText("* " + chat.text);
                remaining_time = 8;
            }
            chat.text = string.Empty;
        }
        // Slash opens the panel with '/' already typed and the caret after it, and T opens it as
        // it is. Escape discards the text and closes it. None of these keys act while the pause
        // panel is shown.
        if(Input.GetKeyDown(KeyCode.Slash) && !PauseItself.activeSelf)
        {
            chat_manager.SetActive(true);
            chat.text = "/";
            chat.ActivateInputField();
            chat.caretPosition = chat.text.Length;
        }
        else if(Input.GetKeyDown(KeyCode.T) && !PauseItself.activeSelf)
        {
            chat_manager.SetActive(true);
            chat.ActivateInputField();
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && !PauseItself.activeSelf)
        {
            chat.text = "";
            chat_manager.SetActive(false);
            chat.DeactivateInputField();
        }
    }
    void Get_arguments(string command)
    {
        argument = command.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
    /// <summary>
    /// Dispatches on the first word. An unknown word, or a command that needs has_permission
    /// without it, falls through to "Invalid command". /restart calls Upgrading.Reset_Abilities and
    /// loads the Loading scene.
    /// </summary>
    IEnumerator check_commands(string command)
    {
        Get_arguments(command);
        if(argument[0] == "/help" && has_permission)
        {
            chat_text.SetText("* Type /help for help\n* Type /restart to restart game with same settings\n* Type /spawn to summon enemies\n  Arguments: <entity><amount*>\n* Type /god true/false to become a god\n* Type /tp to teleport to any valid position on the map\n  Arguments: <posx><poxy>\n* Type / for commands\n* Press 'T' to enter chat and esc to escape chat\n* The * symbol in arguments means 'optional'");
        }
        else if(argument[0] == "/help" && !has_permission)
        {
            chat_text.SetText("* Type /help for help\n* Type /restart to restart game with same settings\n* Type / for commands\n* Press 'T' to enter chat and esc to escape chat");
        }
        else if(argument[0] == "/restart")
        {
            Upgrading.Reset_Abilities();
            SceneManager.LoadScene("Loading");
        }
        else if(argument[0] == "/spawn" && has_permission)
        {
            bool invalid = false;
            GameObject entity = null;
            if(argument.Length == 1)
            {
                Show_reply("Invalid arguments");
            }
            else
            {
                // Names match case-insensitively. An unknown name sets invalid, so entity stays
                // null but is never instantiated.
                if(argument[1].ToLower() == "tofu")
                {
                    entity = Tofu;
                }
                else if(argument[1].ToLower() == "broccoli")
                {
                    entity = Bocolui;
                }
                else if(argument[1].ToLower() == "carrot")
                {
                    entity = Carrot;
                }
                else if(argument[1].ToLower() == "small_xp")
                {
                    entity = small_xp;
                }
                else if(argument[1].ToLower() == "big_xp")
                {
                    entity = big_xp;
                }
                else if(argument[1].ToLower() == "very_big_xp")
                {
                    entity = very_big_xp;
                }
                else if(argument[1].ToLower() == "ricky")
                {
                    entity = ricky;
                }
                else if(argument[1].ToLower() == "rice")
                {
                    entity = rice;
                }
                else if(argument[1].ToLower() == "aloe")
                {
                    entity = aloe;
                }
                else
                {
                    invalid = true;
                }
                // Two words spawn one entity, three words take the count from the third, and more
                // words are invalid; "/spawn tofu 20" spawns 20 copies of Tofu. Counts above 511
                // are refused.
                nr = 0;
                if(argument.Length == 2)
                {
                    nr = 1;
                }
                else if(argument.Length == 3)
                {
                    // A count that is not a whole number is an invalid argument. Zero or negative
                    // counts pass the limit check and spawn nothing.
                    invalid |= !int.TryParse(argument[2], out nr);
                }
                else
                {
                    invalid = true;
                }
                if(invalid)
                {
                    Show_reply("Invalid arguments");
                }
                else if(nr > 511)
                {
                    Show_reply("Too many entities. 511 is the limit");
                }
                else
                {
                    Show_reply("Spawning " + nr.ToString() + " " + argument[1]);
                    // Each copy waits 5 milliseconds after the previous one, so at most one spawns
                    // per frame, each at a freshly jittered point. SetActive(true) shows the copy
                    // even if its template is inactive.
                    for(int i = 0; i < nr; i++)
                    {
                        Get_pos();
                        Instantiate(entity, player_pos, player_rot).SetActive(true);
                        yield return new WaitForSeconds(0.005f);
                    }
                }
            }
        }
        else if((argument[0] == "/tp" || argument[0] == "/teleport") && has_permission)
        {
            // Both coordinates must be whole numbers, with x from -200 to 200 and y from -80 to
            // 80, so "/tp 150 -90" is out of bounds. The player's z is kept.
            if(argument.Length != 3)
            {
                Show_reply("Invalid arguments");
            }
            else if(!int.TryParse(argument[1], out int posX) || !int.TryParse(argument[2], out int posY))
            {
                Show_reply("Invalid arguments");
            }
            else
            {
                if(posX > 200 || posX < -200 || posY > 80 || posY < -80)
                {
                    Show_reply("Out of bounds");
                }
                else
                {
                    Show_reply("Teleported to " + argument[1] + " " + argument[2]);
                    player.transform.position = new Vector3(posX, posY, player.transform.position.z);
                }
            }
        }
        else if(argument[0] == "/god" && has_permission)
        {
            // The godmode flag keeps the bonuses from stacking. On adds 8 to Movement.speed and
            // 500 to Movement.defence and sets time scale 8, and off subtracts the same amounts
            // and restores scale 1.
            if(argument.Length != 2)
            {
                Show_reply("Invalid arguments");
            }
            else if(argument[1] == "true" && !godmode)
            {
                Show_reply("God mode on. Dash to activate speed");
                Movement.speed += 8.0f;
                Movement.defence += 500;
                Time.timeScale = 8.0f;
                godmode = true;
            }
            else if(argument[1] == "true" && godmode)
            {
                Show_reply("God mode already on");
            }
            else if(argument[1] == "false" && godmode)
            {
                Show_reply("God mode off. Dash to deactivate speed");
                Movement.speed -= 8.0f;
                Movement.defence -= 500;
                Time.timeScale = 1.0f;
                godmode = false;
            }
            else if(argument[1] == "false" && !godmode)
            {
                Show_reply("God mode already off");
            }
            else
            {
                Show_reply("Invalid arguments");
            }
        }
        else if(argument[0] == "/coins" && has_permission)
        {
            // Collect_Coins takes a change, not a total, so set and delete all pass a difference
            // from the saved Coins value. With 120 coins, "/coins set 50" passes -70 and "/coins
            // delete all" passes -120.
            if(argument.Length != 3)
            {
                Show_reply("Invalid arguments");
            }
            else if(argument[1] == "set" && int.TryParse(argument[2], out int coins_to_set))
            {
                Show_reply("Coins set to " + argument[2]);
                StartCoroutine(CoinCollect.Collect_Coins(PlayerPrefs.GetInt("Coins") * -1 + coins_to_set));
            }
            else if(argument[1] == "give" && int.TryParse(argument[2], out int coins_to_give))
            {
                Show_reply("Coins increased by " + argument[2]);
                StartCoroutine(CoinCollect.Collect_Coins(coins_to_give));
            }
            else if(argument[1] == "delete")
            {
                if(argument[2] == "all")
                {
                    Show_reply("Deleted all coins");
                    StartCoroutine(CoinCollect.Collect_Coins(PlayerPrefs.GetInt("Coins") * -1));
                }
                else if(int.TryParse(argument[2], out int coins_to_decrease))
                {
                    Show_reply("Coins decreased by " + argument[2]);
                    StartCoroutine(CoinCollect.Collect_Coins(coins_to_decrease * -1));
                }
                else
                {
                    Show_reply("Invalid command");
                }
            }
            else
            {
                Show_reply("Invalid command");
            }
        }
        else
        {
            Show_reply("Invalid command");
        }
        yield return new WaitForSeconds(0.01f);
    }
}
