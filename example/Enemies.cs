using DORSARA;
using UnityEngine;

namespace Example
{
    // What some levels add to the level builder's three enemies (Level01 keeps only those): Level02 a second enemy in
    // the west back room, which the room alerts when its neighbour dies; Level03 a west enemy that takes two hits
    // (HasBulletWast), so the first makes it dodge; Level04 a west enemy that patrols its room.
    public static class Enemies
    {
        public static void Build(LevelItemData level, AIManager ai, BasicContextProvider[] enemies)
        {
            if (level.Scene == "Level02")
                LevelScenes.BuildEnemy("Enemy4", new Vector3(-13, 0, 6), EnemyWeaponEquip.Type.Pistol, ai, LevelScenes.Doorways[0]);
            if (level.Scene == "Level03")
                enemies[0].HasBulletWast = true;
            if (level.Scene == "Level04")
                enemies[0]._patrolPath = new[] { B.Go("PatrolPoint1", null, new Vector3(-12, 0, 12)).transform, B.Go("PatrolPoint2", null, new Vector3(-6, 0, 12)).transform };
        }
    }
}
