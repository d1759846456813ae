/// <summary>
/// In the order of ScrollController.effects.
/// </summary>
public enum ScrollType
{
    Fireball,
    Golem,
    FastAttack
}
