namespace DORSARA
{
    public enum Menu
    {
    }
}
