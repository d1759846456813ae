using UnityEngine;

public class BuffsController : MonoBehaviour
{
    /// <summary>
    /// 0 is no buff, 1 fire, 2 ice, 3 tornado.
    /// </summary>
    public static int buffId;
    static string[] effects = { "FireEffect", "IceEffect", "TornadoEffect" };

    public void SetBuff(int id)
    {
        buffId = id;
    }

    /// <summary>
    /// Puts the chosen buff's effect on the enemy as its child.
    /// </summary>
    public static void Activate(EnemyController enemy)
    {
        Instantiate(Resources.Load("Prefabs/Effects/" + effects[buffId - 1]), enemy.transform);
    }
}
