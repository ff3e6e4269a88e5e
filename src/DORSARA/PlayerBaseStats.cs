namespace DORSARA
{
	public class PlayerBaseStats
	{
	}
}
