/*
 * Makes this object follow the player horizontally each frame, keeping its own height and setting
 * z to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloorMovement : MonoBehaviour
{
    public PlayerController player;
    private void Update()
    {
        transform.position = new Vector3(player.transform.position.x,
            transform.position.y, 0);
    }
}
