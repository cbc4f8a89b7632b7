/*
 * Polls every frame and removes its object once the player is marked dead.
 */
using UnityEngine;

public class OnGameFinish : MonoBehaviour
{
    public void Update(){
        if(Movement.Is_dead == true)
            Destroy(this.gameObject);
    }
}
