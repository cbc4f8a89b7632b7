/*
 * Each frame rewrites the label from the stored "Coins" value; for example, 25 shows "25 coins".
 */
using UnityEngine;
using TMPro;

public class CoinsAmount : MonoBehaviour
{
    public TMP_Text coin_amount;
    private void Update(){
        coin_amount.SetText(PlayerPrefs.GetInt("Coins", 0).ToString() + " coins");
    }
}
