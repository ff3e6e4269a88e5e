namespace DORSARA
{
    public interface IDamage
    {
        void Damage();
    }
}
