using UnityEngine;

/// <summary>
/// A pooled drop; the player picks it up by touching it, and it goes back to its pool.
/// </summary>
public class DropItem : MonoBehaviour
{
    public enum Type
    {
        Coin,
        Crystal,
        HealthPotion,
        StaminaPotion,
        Scroll
    }

    public Type type;
    /// <summary>
    /// One sprite a ScrollType, in its order.
    /// </summary>
    public Sprite[] scrollSprites;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            switch (type)
            {
                case Type.Coin:
                    FindObjectOfType<GameManager>().CoinEdit(1);
                    break;
                case Type.Crystal:
                    FindObjectOfType<GameManager>().CrystalEdit(1);
                    break;
                case Type.HealthPotion:
                    FindObjectOfType<PotionController>().SetHP = 1;
                    break;
                case Type.StaminaPotion:
                    FindObjectOfType<PotionController>().SetSP = 1;
                    break;
                case Type.Scroll:
                    int scroll = Random.Range(0, scrollSprites.Length);
                    FindObjectOfType<ScrollController>().SetScroll((ScrollType)scroll, scrollSprites[scroll]);
                    break;
            }
            gameObject.SetActive(false);
        }
    }
}
