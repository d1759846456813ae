/*
 * An armor item asset that reports its upgrade price and icon, fills an info panel with its health
 * bonus, and puts its sprites on body parts when equipped. SetInfo clears the old parameter rows.
 * It then compares this asset with the assets for its type at levels 0, 1 and maxLvl, loaded from
 * resources. Equip writes sprites onto the given renderers and adds its upgrade cost to the shared
 * GameManager total. It returns the health bonus for the caller to sum.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "New Armor", menuName = "Item/Armor")]
public class ArmorObject : ScriptableObject, IItem
{
    public enum Type
    {
        Helmet,
        Shoulder,
        Forearm,
        Hip,
        Shin,
        Chest
    }

    public int upgradeCost;
    /// <summary>
    /// Index 0 is the main sprite and the Image icon. Shoulder and Forearm also read index 1 for
    /// their second body part.
    /// </summary>
    public Sprite[] sprite;
    public Type type;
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
            return sprite[0];
        }
    }

    public void SetInfo(Text itemName, GameObject paramsLocation, float maxLvl)
    {
        foreach (var child in paramsLocation.transform.GetComponentsInChildren<ParameterController>())
        {
            Destroy(child.gameObject);
        }

        itemName.text = type.ToString().ToUpper();
        ParameterController prefabParam = ((GameObject)Resources.Load("Prefabs/UI/Parameter")).GetComponent<ParameterController>();
        // Level assets are found by a path built from the enum name and the level number, e.g.
        // type Shin with maxLvl 4 gives "Prefabs/Item/Shin/4".
        ArmorObject maxObj = (ArmorObject)Resources.Load("Prefabs/Item/" + type + "/" + maxLvl);
        ArmorObject minObj = (ArmorObject)Resources.Load("Prefabs/Item/" + type + "/" + 0);
        ArmorObject meanObj = (ArmorObject)Resources.Load("Prefabs/Item/" + type + "/" + 1);
        ParameterController[] parameter = new ParameterController[1];
        for(int i = 0; i < parameter.Length; i++)
        {
            parameter[i] = Instantiate(prefabParam, paramsLocation.transform);
            parameter[i].transform.localPosition = new Vector3(parameter[i].transform.localPosition.x, parameter[i].transform.localPosition.y - i * 25, 0);
            
        }
        // The slider's lower bound is one step below level 0. With 10 at level 0 and 15 at level
        // 1, Interval gives 10 - 5 = 5.
        parameter[0].SetInfo("Increase Health", healthAdd, maxObj.healthAdd, MathHelper.Interval(minObj.healthAdd, meanObj.healthAdd));
    }

    public int Equip(GameObject[] objects)
    {
        
        objects[0].GetComponent<SpriteRenderer>().sprite = sprite[0];
        // Helmet and Chest set only objects[0]. The other four types also fill objects[1], and Hip
        // and Shin reuse the first sprite there.
        switch(type)
        {
            case Type.Shoulder:
                objects[1].GetComponent<SpriteRenderer>().sprite = sprite[1];
                break;
            case Type.Forearm:
                objects[1].GetComponent<SpriteRenderer>().sprite = sprite[1];
                break;
            case Type.Hip:
                objects[1].GetComponent<SpriteRenderer>().sprite = sprite[0];
                break;
            case Type.Shin:
                objects[1].GetComponent<SpriteRenderer>().sprite = sprite[0];
                break;
        }
        GameManager.fullUpgradeCost += upgradeCost;
        return healthAdd;
    }
}
