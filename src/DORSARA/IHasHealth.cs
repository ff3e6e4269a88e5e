namespace DORSARA
{
    public interface IHasHealth
    {
        bool CanBeKilled();
        void TakeDamage();
    }
}
