using UnityEngine;

public class spin : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
         // Fixed 0.5 degrees per frame, so speed follows frame rate: 30 degrees/s at 60 fps.
         transform.Rotate(0, 0.5f, 0); //object spin in update
    }
}
