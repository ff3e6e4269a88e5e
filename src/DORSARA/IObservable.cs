namespace DORSARA
{
    public interface IObservable
    {
    }
}
