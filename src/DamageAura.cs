/*
 * Fades the aura as the shared damage value decays. The coroutine lowers Movement.Damage_aura by 1
 * every 0.08 seconds, down to 0. Update maps the value to alpha, so 100 is fully opaque and fades
 * out in about 8 seconds.
 */
using System.Collections;
using UnityEngine;

public class DamageAura : MonoBehaviour
{
    public GameObject Aura;

    void Start()
    {
        StartCoroutine(Aura_decay());
    }

    IEnumerator Aura_decay(){
        while(true){
            Movement.Damage_aura = Mathf.Max(0, Movement.Damage_aura - 1);
            yield return new WaitForSeconds(0.08f);
        }
    }
    void Update()
    {
        Color col_aura = Aura.GetComponent<SpriteRenderer>().color;
        col_aura.a = Movement.Damage_aura/100f;
        Aura.GetComponent<SpriteRenderer>().color = col_aura;
    }
}
