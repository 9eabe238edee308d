/*
 * Scrolls this object down at speed each frame; W moves it up and S down at ten times that rate,
 * with y clamped from -19 to 2. It also frees the cursor, and GoToMainMenu loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveCamDown : MonoBehaviour
{
    [Header("Stats")]
    public float speed;
    float goingUpSpeed;
    float goingDownSpeed;
    float normalSpeed;
    void Start()
    {
        goingUpSpeed = -speed * 10;
        goingDownSpeed = speed * 10;
        normalSpeed = speed;
        
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
    bool goUp;
    void Update()
    {
        if (Input.GetKey(KeyCode.W)) {
            goUp = true;
            speed = goingUpSpeed;
        } else if (Input.GetKey(KeyCode.S)) {
            goUp = false;
            speed = goingDownSpeed;
        } else {
            goUp = false;
            speed = normalSpeed;
        }
        // Speed is subtracted, so positive values move down; with speed 1, holding W gives -10,
        // which raises y by 10 units a second.
        Vector3 tempPos = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);

        tempPos.y = Mathf.Clamp(tempPos.y, -19, 2);
        transform.position = tempPos;
    }

    public void GoToMainMenu() {
        SceneManager.LoadScene(0);
    }
}
