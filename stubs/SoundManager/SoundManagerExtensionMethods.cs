// Stand-in for the SoundManager audio package's SoundManagerExtensionMethods: PlaySound on a sound's
// name plays that sound from the package's library. Nothing is heard here; each name played is kept in
// Played, which Engine.Reset clears.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManagerExtensionMethods
{
    public static readonly List<string> Played = new List<string>();

    static SoundManagerExtensionMethods()
    {
        Engine.Resetting += Played.Clear;
    }

    public static void PlaySound(this string soundName)
    {
        Played.Add(soundName);
    }

    public static void PlaySound(this string soundName, Vector3 position)
    {
        Played.Add(soundName);
    }
}
