/*
 * Keeps one fade overlay across scenes. The first instance registers itself, keeps its parent
 * canvas alive across scene loads and raises its sort order, while later copies remove themselves.
 * The static fade calls replay the overlay animation at the stored speed.
 */
using UnityEngine;

public class Crossfade : MonoBehaviour
{
    private static Crossfade instance;
    Animator animator;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // The parent canvas is kept alive, not just this object, and sort order 100 draws it
            // above lower-ordered canvases.
            DontDestroyOnLoad(gameObject.transform.parent);
            gameObject.transform.parent.GetComponent<Canvas>().sortingOrder = 100;
            animator = GetComponent<Animator>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void FadeIn()
    {
        // These calls do nothing without a registered instance. The speed defaults to 3 when no
        // setting is stored.
        if (instance != null && instance.animator != null)
            instance.animator.speed = PlayerPrefs.GetFloat("animation_speed",3);
        if (instance != null && instance.animator != null)
            instance.animator.Play("FadeIn");
    }

    public static void FadeOut()
    {
        if (instance != null && instance.animator != null)
            instance.animator.speed = PlayerPrefs.GetFloat("animation_speed",3); 
        if (instance != null && instance.animator != null)
            instance.animator.Play("FadeOut");
    }
}
