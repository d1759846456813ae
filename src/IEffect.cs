/// <summary>
/// An effect attached to an enemy as a child; EnemyController removes them all when it dies.
/// </summary>
public interface IEffect
{
    void Destroy();
}
