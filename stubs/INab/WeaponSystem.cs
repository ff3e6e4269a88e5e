// Stand-in for INab's weapon system package (INab.WeaponSystem): the scripts only import the namespace; this marker type declares it.
namespace INab.WeaponSystem
{
    public static class WeaponSystemMarker
    {
    }
}
