/*
 * Enlarges a button's first child to 1.2 scale when the pointer goes down on it or enters it, and
 * returns it to scale 1 when the pointer leaves; the pointer events route through OnPressed and
 * OnClick, which both skip the scaling when the button has no children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PressedBtn : MonoBehaviour,IPointerDownHandler,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler
{
    Button btn;
    Transform myIcon;

    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        // Without a child, myIcon stays null, which is what the null checks below rely on.
        if(transform.childCount>0)
        {
            myIcon = transform.GetChild(0);
        }
    }

    public void OnClick()
    {
        if(myIcon != null)
        {
            myIcon.localScale = new Vector3(1, 1, 1);
        }
    }

    public void OnPressed()
    {
        if(myIcon != null)
        {
            myIcon.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        OnPressed();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    
    
    
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnPressed();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnClick();
    }
}
