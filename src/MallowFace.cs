/*
 * Shows the stored face on this object every frame by mapping the saved MallowFace number to one
 * of nine sprites, so a press on a FaceChanger takes effect on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MallowFace : MonoBehaviour
{
    /// <summary>
    /// These are the sprites for face numbers 1 to 9, in declaration order: ClassicFace is 1 and
    /// RaisedEyebrowFace is 9.
    /// </summary>
    public Sprite ClassicFace;
    public Sprite HappyFace;
    public Sprite SadFace;
    public Sprite FreakyFace;
    public Sprite BlankFace;
    public Sprite WinkFace;
    public Sprite GayFace;
    public Sprite UwUFace;
    public Sprite RaisedEyebrowFace;

    // Update is called once per frame
    void Update()
    {
        SetFace();
    }

    private void SetFace()
    {
        // GetInt returns 0 when nothing is stored. A value of 0, or any number outside 1 to 9,
        // matches no branch and leaves the current sprite as it is.
        int FaceID = PlayerPrefs.GetInt("MallowFace");
        // Both renderer types are checked independently, so an object with a SpriteRenderer and an
        // Image gets the face on both.
        if(this.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            if (FaceID == 1)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = ClassicFace;
            }
            else if (FaceID == 2)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = HappyFace;
            }
            else if (FaceID == 3)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = SadFace;
            }
            else if (FaceID == 4)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = FreakyFace;
            }
            else if (FaceID == 5)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = BlankFace;
            }
            else if (FaceID == 6)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = WinkFace;
            }
            else if (FaceID == 7)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = GayFace;
            }
            else if (FaceID == 8)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = UwUFace;
            }
            else if (FaceID == 9)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = RaisedEyebrowFace;
            }
        }
        // This applies the same mapping to a UI Image. A change to the numbering must be made in
        // both chains.
        if(this.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
        {
            if (FaceID == 1)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ClassicFace;
            }
            else if (FaceID == 2)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = HappyFace;
            }
            else if (FaceID == 3)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = SadFace;
            }
            else if (FaceID == 4)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FreakyFace;
            }
            else if (FaceID == 5)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = BlankFace;
            }
            else if (FaceID == 6)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = WinkFace;
            }
            else if (FaceID == 7)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = GayFace;
            }
            else if (FaceID == 8)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = UwUFace;
            }
            else if (FaceID == 9)
            {
                this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = RaisedEyebrowFace;
            }
        }

    }
}
