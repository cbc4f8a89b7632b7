/*
 * Decides at start whether a generated object stays. For type 1 the roll is 1 to 100 and the
 * object is kept only when the roll is at most chance, so a chance of 30 keeps it about 30 percent
 * of the time.
 */
using UnityEngine;

public class DynGen : MonoBehaviour
{
    public float type;
    public float chance;
    void Start()
    {
        if(type == 1)
        {
            int roll = Random.Range(1, 101);
            if(roll > chance)
            {
                Destroy(this.gameObject);
            }
        }
        if(type == 2)
        {
            CheckOverlap();
        }
    }

    /// <summary>
    /// Rebuilds the box in world space from its offset, lossy scale and z rotation. The hits
    /// include this object's own collider, so more than one hit means it overlaps something else.
    /// </summary>
    private void CheckOverlap()
    {
        var box = gameObject.GetComponent<BoxCollider2D>();

        Vector2 position = box.transform.TransformPoint(box.offset);
        Vector3 scale = box.transform.lossyScale;
        Vector2 size = new Vector2(box.size.x * Mathf.Abs(scale.x), box.size.y * Mathf.Abs(scale.y));

        var angle = box.transform.eulerAngles.z;

        var hits = Physics2D.OverlapBoxAll(position, size, angle);
        if(hits.Length > 1)
        {
            Debug.Log("Destroyed");
            Destroy(this.gameObject);
        }
    }
}
