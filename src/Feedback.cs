/*
 * Shares one text box through static members set in Awake, so callers must run after that Awake.
 * hover counts the pointers currently over hover elements.
 */
using UnityEngine;
using TMPro;

public class Feedback : MonoBehaviour
{
    static public float hover;
    static public TMP_Text feedback_box;
    public void Awake(){
        feedback_box = GetComponent<TMP_Text>();
    }

    static public void set_feedback(string text, Color col){
        feedback_box.SetText(text);
        feedback_box.color = col;
    }

    static public string check_feedback(){
        return feedback_box.text;
    }
}
