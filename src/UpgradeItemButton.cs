/*
 * Shows the next upgrade price for the selected EquipmentSlot, in red when coins fall short, or
 * "Max" at the top level. Upgrade spends the coins, updates the coin text and asks the slot to
 * raise its level, which calls SetSlot again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItemButton : MonoBehaviour
{
    public Text textCoin;
    public EquipmentSlot slot;
    public Image coinImage;

    bool canBuy;

    public void SetSlot(EquipmentSlot slot)
    {
        this.slot = slot;
        coinImage.gameObject.SetActive(slot.maxLvl != slot.itemLvl);
        Text text = GetComponentInChildren<Text>();
        if (slot.maxLvl == slot.itemLvl)
        {
            text.color = Color.white;
            GetComponentInChildren<Text>().text = "Max";
            return;
        }
            text.text = slot.upgradeCost.ToString();
        if (GameManager.coin < slot.upgradeCost)
        {
            text.color = Color.red;
            canBuy = false;
        }
        else
        {
            text.color = Color.white;
            canBuy = true;
        }            
    }

    public void Upgrade()
    {
        // canBuy reflects the coins at the last SetSlot call, not at the moment of the press.
        if(slot.maxLvl != slot.itemLvl && canBuy)
        {
            GameManager.coin -= slot.upgradeCost;
            textCoin.text = GameManager.coin.ToString();
            slot.Upgradeitem();
        }
    }
}
