namespace DORSARA
{
    public interface ICanEvade
    {
        float timeSinceLastEvade { get; set; }
        bool CheckIfForwardRollCanBeMade();
        void EvadeRollForward();
    }
}
