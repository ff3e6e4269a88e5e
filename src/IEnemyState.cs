/// <summary>
/// Any enemy state type; UpdateState is its one member to implement.
/// </summary>
public interface IEnemyState
{
    void UpdateState();
}
