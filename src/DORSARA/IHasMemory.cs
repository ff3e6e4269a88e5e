namespace DORSARA
{
    public interface IHasMemory
    {
    }
}
