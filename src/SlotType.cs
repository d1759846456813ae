/// <summary>
/// The names are the PlayerPrefs keys and the Resources folders of the items.
/// </summary>
public enum SlotType
{
    Weapon,
    Shield,
    Helmet,
    Chest,
    Shoulder,
    Forearm,
    Hip,
    Shin
}
