/*
 * A shop entry that sells one item keyed by codename plus color_number. Start hides the item if it
 * is already owned, checks the voucher keys to see whether it is free, and labels the price. A
 * press then pays from the stored "Coins" total and records ownership in PlayerPrefs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Buy_Feature : MonoBehaviour, IPointerDownHandler
{
    public Animator animator;
    /// <summary>
    /// Start appends this to codename once to form the ownership key; for example, codename "x"
    /// with color_number 3 gives "x3". Running Start a second time would append it again.
    /// </summary>
    public int color_number;
    public int price;
    public string codename;
    Image coins;
    bool free;
    /// <summary>
    /// PlayerPrefs keys whose stored string may name an item key; a match with this item's key
    /// makes it free.
    /// </summary>
    string[] vouchers = {"free_item_1", "free_item_2", "free_item_3", "free_item_4", "free_item_5"};

    public void Start(){
        free = false;
        Transform child_coin = transform.Find("Image");
        coins = child_coin.GetComponent<Image>();
        Transform child_price = transform.Find("Text (TMP)");
        codename += color_number.ToString();
        // A stored 1 means the item is owned. Destroy takes effect after the current frame, so the
        // rest of Start still runs.
        if(PlayerPrefs.GetInt(codename, 0) == 1){
            Destroy(this.gameObject);
        }
        child_price.GetComponent<TMP_Text>().fontSize += 1;

        for(int i = 0; i < vouchers.Length; i++){
            if(PlayerPrefs.GetString(vouchers[i], "") == codename){
                free = true; 
                break;
            }
        }

        if(free){
            child_price.GetComponent<TMP_Text>().SetText("FREE");
            child_price.GetComponent<TMP_Text>().color = Color.red;
            child_price.GetComponent<TMP_Text>().fontStyle = FontStyles.Bold;
            Vector3 pos = child_price.GetComponent<RectTransform>().localPosition;
            pos.x = 0;
            child_price.GetComponent<RectTransform>().localPosition = pos;
            // A price of 0 lets OnPointerDown accept any coin balance, including 0.
            price = 0;
            Color col = coins.color;
            col.a = 0;
            coins.color = col;
        }
        else{
            child_price.GetComponent<TMP_Text>().SetText(price.ToString());
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
         if(PlayerPrefs.GetInt("Coins", 0) >= price){
            // The item key is set before coins are deducted and the object is destroyed.
            PlayerPrefs.SetInt(codename, 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - price);
            Destroy(this.gameObject);
            PlayerData.save_data();
        }
        else{
            // Restarts the no_coins state from its beginning on layer 0, so each tap replays it in
            // full.
            animator.Play("no_coins",0,0);
        }
    }
}
