/*
 * StartDisable fires the animator's Disable trigger, and Disable hides the shop object.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void StartDisable()
    {
        GetComponent<Animator>().SetTrigger("Disable");
    }
}
