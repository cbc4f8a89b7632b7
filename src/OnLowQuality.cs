/*
 * Hides its object at Start when low quality is selected; a later change has no effect.
 */
using UnityEngine;

public class OnLowQuality : MonoBehaviour
{
   private void Start(){
        if(NewGameButtons.LowQuality == true)
            gameObject.SetActive(false);
   }
}
