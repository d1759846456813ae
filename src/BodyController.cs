using UnityEngine;

/// <summary>
/// The objects each item slot equips; shoulder, forearm, hip and shin have a left and a right one.
/// </summary>
public class BodyController : MonoBehaviour
{
    public GameObject[] weapon;
    public GameObject[] shield;
    public GameObject[] helmet;
    public GameObject[] chest;
    public GameObject[] shoulder;
    public GameObject[] forearm;
    public GameObject[] hip;
    public GameObject[] shin;

    public GameObject[] Get(SlotType type)
    {
        switch (type)
        {
            case SlotType.Weapon:
                return weapon;
            case SlotType.Shield:
                return shield;
            case SlotType.Helmet:
                return helmet;
            case SlotType.Chest:
                return chest;
            case SlotType.Shoulder:
                return shoulder;
            case SlotType.Forearm:
                return forearm;
            case SlotType.Hip:
                return hip;
            default:
                return shin;
        }
    }
}
