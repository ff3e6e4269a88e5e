/*
 * Declares a MonoBehaviour component with no members of its own.
 */
using Rewired;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DORSARA
{
    public class PlayerBaseDebug : MonoBehaviour
    {

    }
}
