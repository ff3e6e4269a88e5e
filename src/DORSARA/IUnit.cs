using UnityEngine;

namespace DORSARA
{
    public interface IUnit
    {
        Transform transform { get; }
        Vector3 position { get; }
        Vector3 forward { get; }
    }
}
