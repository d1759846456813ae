/*
 * A weapon item asset that gives its icon and upgrade price, fills the info panel with stat rows
 * and passes itself to the WeaponController when equipped. SetInfo scales most rows between a
 * value one step below level 0 and the level maxLvl asset. Chance rows use a fixed scale from 0 to
 * 70. Equip adds its upgrade cost to GameManager.fullUpgradeCost and gives no health bonus.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "New Weapon", menuName = "Item/Weapon")]
public class WeaponObject : ScriptableObject, IItem
{
    public int upgradeCost;
    public Sprite sprite;
    public int minDamage;
    public int maxDamage;
    public float knockBackRange;
    public float staminaExpends;
    public float range;
    public float attackDelayInSecond;
    public int massAttackChance;
    public int critChance;
    public bool massAttack;

    public int UpgradeCost
    {
        get
        {
            return upgradeCost;
        }
    }

    public Sprite Image
    {
        get
        {
            return sprite;
        }
    }

    public void SetInfo(Text itemName, GameObject paramsLocation, float maxLvl)
    {
        foreach (var child in paramsLocation.transform.GetComponentsInChildren<ParameterController>())
        {
            Destroy(child.gameObject);
        }

        itemName.text = "SWORD";
        ParameterController prefabParam = ((GameObject)Resources.Load("Prefabs/UI/Parameter")).GetComponent<ParameterController>();
        WeaponObject maxObj = (WeaponObject)Resources.Load("Prefabs/Item/Weapon/" + maxLvl);
        WeaponObject minObj = (WeaponObject)Resources.Load("Prefabs/Item/Weapon/" + 0);
        WeaponObject meanObj = (WeaponObject)Resources.Load("Prefabs/Item/Weapon/" + 1);
        // Seven rows are laid out 25 units apart, one per shown stat plus a slot that is removed
        // below.
        ParameterController[] parameter = new ParameterController[7];
        for(int i = 0; i < parameter.Length; i++)
        {
            parameter[i] = Instantiate(prefabParam, paramsLocation.transform);
            parameter[i].transform.localPosition = new Vector3(parameter[i].transform.localPosition.x, parameter[i].transform.localPosition.y - i*25, 0);
        }
        parameter[0].SetInfo("Knockback Range", knockBackRange, maxObj.knockBackRange, MathHelper.Interval(minObj.knockBackRange, meanObj.knockBackRange));
        parameter[1].SetInfo("Attack Range", range, maxObj.range, MathHelper.Interval(minObj.range, meanObj.range));
        // Delays are negated so that a shorter delay fills more of the slider. With 1.0 at level
        // 0, 0.8 at level 1 and 0.5 at max, the range is -1.2 to -0.5.
        parameter[2].SetInfo("Attack Delay", -attackDelayInSecond, -maxObj.attackDelayInSecond, -MathHelper.Interval(minObj.attackDelayInSecond, meanObj.attackDelayInSecond));
        // Only maxDamage is shown; minDamage does not appear in the panel.
        parameter[3].SetInfo("Damage", maxDamage, maxObj.maxDamage, MathHelper.Interval(minObj.maxDamage, meanObj.maxDamage));
        // The fifth row is destroyed, leaving a gap before the chance rows.
        Destroy(parameter[4].gameObject);
        parameter[5].SetInfo("Mass Attack Chance", massAttackChance, 70, 0);
        parameter[6].SetInfo("Crit Chance", critChance, 70, 0);

    }

    public int Equip(GameObject[] objects)
    {
        objects[0].GetComponent<WeaponController>().Equip(this);
        GameManager.fullUpgradeCost += upgradeCost;
        // Returning 0 adds nothing to the player's maximum health in PlayerController.Start.
        return 0;
    }
}
