/*
 * Weights the inherited score by the player's equipped weapon: Pistol x1, SMG x2, Shotgun x3,
 * Rifle x4. Score 5 with a rifle gives 20, and any other value scores 0.
 */
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{
    public class EquipedPlayerWeapon : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;

            switch (myContext.PlayerAI.WeaponType)
            {
                case PlayerAI.Type.Pistol:
                    return score * 1.0f;
                case PlayerAI.Type.Rifle:
                    return score * 4.0f;
                case PlayerAI.Type.SMG:
                    return score * 2.0f;
                case PlayerAI.Type.Shotgun:
                    return score * 3.0f;
                default:
                    return 0.0f;
            }
        }
    }
}
