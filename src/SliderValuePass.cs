using UnityEngine;
using UnityEngine.UI;

public class SliderValuePass : MonoBehaviour
{
    Text progress;

    // Start is called before the first frame update
    void Start()
    {   
        progress = GetComponent<Text>();
    }

    public void UpdateProgress(float content)
    {
        // Expects 0 to 1, e.g. from a slider: 0.456 shows "46%".
        progress.text = Mathf.Round(content * 100) + "%";
    }

}
