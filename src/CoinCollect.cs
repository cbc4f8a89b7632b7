using System.Collections;
using UnityEngine;

public class CoinCollect : MonoBehaviour
{
    /// <summary>
    /// Adds amount to the coins (a negative amount takes away) and plays the matching coin animation.
    /// </summary>
    public static IEnumerator Collect_Coins(int amount)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + amount);
        if(amount > 0)
            Coins.CoinsUp();
        else if(amount < 0)
            Coins.CoinsDown();
        yield return null;
    }
}
