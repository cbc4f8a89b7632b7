/*
 * Static methods play coin animations on the Animator captured by the most recent Awake, so an
 * instance must have woken before they are called.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    private static Animator animator;

    private void Awake(){
        animator = GetComponent<Animator>();
    }

    public static void CoinsUp(){
        animator.Play("CoinUp");
    }
    
    public static void CoinsDown(){
        animator.Play("CoinDown");
    }
}
