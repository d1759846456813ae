using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item level asset: its price, its picture in the shop, its stat panel and what it puts on the
/// player.
/// </summary>
public interface IItem
{
    int UpgradeCost { get; }
    Sprite Image { get; }
    void SetInfo(Text itemName, GameObject paramsLocation, float maxLvl);
    int Equip(GameObject[] objects);
}
