/*
 * Shows the first sprite of the given armor item on this object's SpriteRenderer.
 */
using UnityEngine;

public class HelmetController : MonoBehaviour
{
    public void Equip(ArmorObject helmet)
    {
        GetComponent<SpriteRenderer>().sprite = helmet.sprite[0];
    }
}
