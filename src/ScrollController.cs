/*
 * A button that casts the scroll set by SetScroll. Click spawns the matching effect and disables
 * the button. Fireball and Golem appear at height 0 under the player, and FastAttack is parented
 * to the player. While the spawned effect still exists further clicks do nothing, and SetScroll
 * enables the button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour
{
    public GameObject player;
    public GameObject[] effects;
    public Image image;
    public Image sliderImage;
    public ScrollType scroll;

    private GameObject nowEffect;
    private bool fastAttack;
    private float fastAttackCooldown;

    public void SetScroll(ScrollType scroll, Sprite sprite)
    {
        GetComponent<Button>().interactable = true;
        image.sprite = sprite;
        this.scroll = scroll;
    }

    public void Click()
    {
        // Unity's equality treats a destroyed object as null, so a new cast is allowed once the
        // previous effect is destroyed.
        if(nowEffect == null)
        {
            GetComponent<Button>().interactable = false;
            switch (scroll)
            {
                case ScrollType.Fireball:   
                    nowEffect = Instantiate(effects[0], new Vector3(player.transform.position.x, 0), Quaternion.identity);
                    break;
                case ScrollType.Golem:
                    nowEffect = Instantiate(effects[1], new Vector3(player.transform.position.x, 0), Quaternion.identity);
                    break;
                case ScrollType.FastAttack:
                    nowEffect = Instantiate(effects[2], player.transform);
                    break;
                default:
                    break;
            }
        }
    }
}
