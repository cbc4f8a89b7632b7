using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Reads the free-item sheet: the first cell of each row is the full key of a shop item (codename and
/// number, like Color1), stored in the voucher slots that Buy_Feature reads.
/// </summary>
public class SpreadsheetAPI : MonoBehaviour
{
    public string url;
    string[] vouchers = {"free_item_1", "free_item_2", "free_item_3", "free_item_4", "free_item_5"};

    public void get_api()
    {
        string sheet;
        try
        {
            using(HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(5) })
            {
                sheet = client.GetStringAsync(url).Result;
            }
        }
        catch(System.Exception e)
        {
            // The slots keep what the last download stored.
            Debug.Log("Free items not loaded: " + e.GetBaseException().Message);
            return;
        }
        List<string> items = new List<string>();
        foreach(string row in sheet.Split('\n'))
        {
            if(row.Trim() != "")
                items.Add(row.Split(',')[0].Trim());
        }
        // Slots left over are emptied, so an item taken off the sheet stops being free.
        for(int i = 0; i < vouchers.Length; i++)
        {
            PlayerPrefs.SetString(vouchers[i], i < items.Count ? items[i] : "");
        }
    }
}
