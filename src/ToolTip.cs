using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ToolTip : MonoBehaviour
{
    public RectTransform toolTip; //used on having tool tip follow mouse points when player hovers cursor over slider

    // Update is called once per frame
    void Update()
    {
        // Screen pixels used as anchored position; lines up with the cursor when anchored
        // bottom-left at canvas scale 1.
        toolTip.anchoredPosition = Input.mousePosition; //update every frame
    }
}
