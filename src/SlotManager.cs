/*
 * Shared references to the item name, parameter panel, level slider and upgrade button used by
 * each EquipmentSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotManager : MonoBehaviour
{
    public UpgradeItemButton upgradeButton;
    public Text itemName;
    public GameObject parameters;
    public Slider sliderItemLvl;
}
