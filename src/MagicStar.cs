using UnityEngine;

public class MagicStar : MonoBehaviour
{
    public ObjectPooler coinPool;
    public int[] dropCoinCountRange;
    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void Click()
    {
        DropMoney();
    }
    void DropMoney()
    {
        // The int overload excludes the upper bound, so the whole length lets every entry be picked.
        int random = Random.Range(0, dropCoinCountRange.Length);
        for (int i = 0; i < dropCoinCountRange[random]; i++)
        {
            GameObject coin = coinPool.GetPooledObject();
            coin.transform.position = transform.position;
            coin.SetActive(true);
        }
    }
}
