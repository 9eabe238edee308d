using UnityEngine;
using UnityEngine.UI;

public class CircleSlider : MonoBehaviour
{
    public bool b = true;
    public float speed = 0.5f;
    public Image image;
    float time;
    public Text progress;

    // Start is called before the first frame update
    void Start()
    {

        image = GetComponent<Image>();

    }

    // Update is called once per frame
    void Update()
    {
        // Fills by speed per second and wraps to empty once past full; at 0.5 a cycle takes about
        // two seconds. The label truncates, so 0.999 shows "99%".
        if (b)
        {
            time += Time.deltaTime * speed;
            image.fillAmount = time;
            if (progress)
            {
                progress.text = ((int)(image.fillAmount * 100)) + "%";
            }

            if (time > 1)
            {
                time = 0;
            }
        }
    }

}
