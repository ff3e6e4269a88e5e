/*
 * Declares the EnemyScanForTargets class, which has no members.
 */
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public class EnemyScanForTargets
    {
    }
}
