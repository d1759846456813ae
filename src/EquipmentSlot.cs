/*
 * A shop slot for one equipment type that reads its saved level from PlayerPrefs, counts the level
 * assets that exist and shows the current item. Start must run first to link the SlotManager and
 * its upgrade button. SelectItem then refreshes the button, slot icon, dummy preview sprites,
 * level slider and parameter panel. Upgradeitem raises the level, saves it under the type name and
 * refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentSlot : MonoBehaviour
{
    public SlotType type;
    public int upgradeCost;
    public int itemLvl;
    public Image itemSlotImage;

    public SpriteRenderer[] dummySprite;
    public int maxLvl;

    SlotManager slotManager;
    UpgradeItemButton upgradeItemButton;

    void Start()
    {
        slotManager = GetComponentInParent<SlotManager>();
        upgradeItemButton = slotManager.upgradeButton;
        itemLvl = PlayerPrefs.GetInt(type.ToString());
        FindMaxLvl();
        SelectItem();
    }

    /// <summary>
    /// maxLvl is the highest level index: with five assets in the type folder it is 4.
    /// </summary>
    private void FindMaxLvl()
    {
        maxLvl = Resources.LoadAll("Prefabs/Item/" + type.ToString() + "/").Length;
        maxLvl--;
    }

    public void Upgradeitem()
    {
        itemLvl++;
        PlayerPrefs.SetInt(type.ToString(), itemLvl);
        SelectItem();
    }

    public void SelectItem()
    {
        // At max level there is no next asset, so upgradeCost keeps its previous value.
        if (itemLvl != maxLvl)
        {
            upgradeCost = ((IItem)Resources.Load("Prefabs/Item/" + type + "/" + (itemLvl + 1))).UpgradeCost;
        }
        upgradeItemButton.SetSlot(this);
        IItem item = (IItem)Resources.Load("Prefabs/Item/" + type + "/" + itemLvl);
        itemSlotImage.sprite = item.Image;
        switch(type)
        {
            case SlotType.Hip:
            case SlotType.Shin:
                dummySprite[0].sprite = item.Image;
                dummySprite[1].sprite = item.Image;
                break;
            case SlotType.Shoulder:
            case SlotType.Forearm:
                dummySprite[0].sprite = (item as ArmorObject).sprite[0];
                dummySprite[1].sprite = (item as ArmorObject).sprite[1];
                break;
            default:
                dummySprite[0].sprite = item.Image;
                break;
        }
        // The slider counts levels from 1, so level index 2 with max 4 shows 3 of 5.
        slotManager.sliderItemLvl.maxValue = maxLvl + 1;
        slotManager.sliderItemLvl.value = itemLvl + 1;
        item.SetInfo(slotManager.itemName, slotManager.parameters, maxLvl);
    }
}
