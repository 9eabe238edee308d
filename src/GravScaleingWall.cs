/*
 * Sets the player's extra vertical gravity, gravScaleY, when Enter is called with the player, and
 * resets it to zero on Exit.
 */
using UnityEngine;

public class GravScaleingWall : MonoBehaviour
{
    [Header("Gravity Shift")]
    [Range(-5f, 5f)]
    [Tooltip("DO NOT MAKE THE SCALE 2")]
    public float gravScale;

    public static int flipVal = 1;
    float localGravEffect;
    /// <summary>
    /// Being static, entered is shared by every wall, so while one wall's effect is active,
    /// entering another changes nothing.
    /// </summary>
    static public bool entered;
    static public float lastGravEffect;

    private void Start()
    {
        // With gravity.y at -9.81 and gravScale 0.5, this gives -9.81 * -0.5 = 4.905.
        localGravEffect = Physics.gravity.y * -(1 - gravScale); 
    }

    public void Enter(PlayerScript player) {
        if (!entered) {
            entered = true;
            player.gravScaleY = localGravEffect;

        }
    }
    public void Exit(PlayerScript player) {
        if (entered) {
            entered = false;
            player.gravScaleY = 0;
        }
    }
}
