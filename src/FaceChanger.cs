/*
 * Works as a face picker. Start seeds face 1 named Neutral when no face name is stored and shows
 * changeFace, and a press stores FaceID and FaceName for MallowFace to apply.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FaceChanger : MonoBehaviour, IPointerDownHandler
{
    public Sprite changeFace;
    public string FaceName;
    public int FaceID;

    public void Start()
    { 
        if(PlayerPrefs.HasKey("MallowFaceName") == false)
        {
            PlayerPrefs.SetInt("MallowFace", 1);
            PlayerPrefs.SetString("MallowFaceName", "Neutral");
        }

        this.gameObject.GetComponent<Image>().sprite = changeFace;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayerPrefs.SetInt("MallowFace", FaceID);
        PlayerPrefs.SetString("MallowFaceName", FaceName);
    }
}
