/*
 * A shield item asset that gives its icon and upgrade price, fills the info panel with its stats
 * and hands itself to the ShieldController when equipped. SetInfo compares this asset with the
 * shield assets at levels 0, 1 and maxLvl. Perfect block chance uses a fixed scale from 0 to 50.
 * Equip adds the upgrade cost to GameManager.fullUpgradeCost and returns the health bonus.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "New Shield", menuName = "Item/Shield")]
public class ShieldObject : ScriptableObject, IItem
{
    public int upgradeCost;
    public Sprite sprite;
    public int perfectBlockChance;
    public int staminaExtension;
    public float knockBack;
    public int healthAdd;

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

        itemName.text = "SHIELD";
        ParameterController prefabParam = ((GameObject)Resources.Load("Prefabs/UI/Parameter")).GetComponent<ParameterController>();
        ShieldObject maxObj = (ShieldObject)Resources.Load("Prefabs/Item/Shield/" + maxLvl);
        ShieldObject minObj = (ShieldObject)Resources.Load("Prefabs/Item/Shield/" + 0);
        ShieldObject meanObj = (ShieldObject)Resources.Load("Prefabs/Item/Shield/" + 1);
        // Four rows are laid out 25 units apart. The third is destroyed, leaving a gap between
        // health and perfect block chance.
        ParameterController[] parameter = new ParameterController[4];
        for (int i = 0; i < parameter.Length; i++)
        {
            parameter[i] = Instantiate(prefabParam, paramsLocation.transform);
            parameter[i].transform.localPosition = new Vector3(parameter[i].transform.localPosition.x, parameter[i].transform.localPosition.y - i * 25, 0);
        }
        // Lower bounds extend below level 0 through MathHelper.Interval, e.g. knockback 1.0 at
        // level 0 and 1.5 at level 1 give 0.5.
        parameter[0].SetInfo("Knockback Range", knockBack, maxObj.knockBack, MathHelper.Interval(minObj.knockBack, meanObj.knockBack));
        parameter[1].SetInfo("Increase Health", healthAdd, maxObj.healthAdd, MathHelper.Interval(minObj.healthAdd, meanObj.healthAdd));
        Destroy(parameter[2].gameObject);
        parameter[3].SetInfo("Perfect Block Chance", perfectBlockChance, 50, 0);
    }

    public int Equip(GameObject[] objects)
    {
        // objects[0] must carry a ShieldController, which takes the stats and the sprite.
        objects[0].GetComponent<ShieldController>().Equip(this);
        GameManager.fullUpgradeCost += upgradeCost;
        return healthAdd;
    }
}
