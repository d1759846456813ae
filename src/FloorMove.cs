/*
 * Keeps a floor endless by placing two copies one floor length ahead of it and one behind, then
 * jumping the floor forward as the camera passes the front copy.
 */
using UnityEngine;

public class FloorMove : MonoBehaviour
{
    public GameObject floor;
    private GameObject frontFloorCopy;
    private GameObject backFloorCopy;
    public GameObject mainCamera;
    public float range;

    private void Start()// Задний пол всегда отстоит на одну длину пола от текущего пола и переносится вперед при достижении камерой конца пола
    {
        mainCamera = GameObject.Find("Main Camera");
        range = floor.GetComponent<SpriteRenderer>().size.x;
        frontFloorCopy = Instantiate(floor);
        backFloorCopy = Instantiate(floor);
        // The copies are children of floor, so moving floor alone shifts all three pieces.
        frontFloorCopy.transform.SetParent(floor.transform);
        backFloorCopy.transform.SetParent(floor.transform);
        frontFloorCopy.transform.position = new Vector3(floor.transform.position.x + range, floor.transform.position.y);
        backFloorCopy.transform.position = new Vector3(floor.transform.position.x-range, floor.transform.position.y);
    }

    private void FixedUpdate()
    {
        if (mainCamera.transform.position.x >= frontFloorCopy.transform.position.x)
        {
            // Example: range 10 and floor at 0 put the copies at 10 and -10; once the camera
            // reaches x 10 the floor moves to 10 and the copies to 20 and 0.
            floor.transform.position = frontFloorCopy.transform.position;
        }
    }
}
