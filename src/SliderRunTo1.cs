using UnityEngine;
using UnityEngine.UI;

public class SliderRunTo1 : MonoBehaviour
{
    public bool b = true;
    public float speed = 0.5f;
    public Slider slider;

    float time;

    // Start is called before the first frame update
    void Start()
    {

        slider = GetComponent<Slider>();

    }

    // Update is called once per frame
    void Update()
    {
        // Runs the slider from 0 to 1 once at speed per second, two seconds at 0.5, then stops.
        // Set b true to rerun.
        if(b)
        {
            time += Time.deltaTime * speed;
            slider.value = time;
            if(time > 1)
            {
                b = false;
                time = 0;
            }
        }
    }
}
