using System.Linq;
using Apex.AI;
using Apex.AI.Components;
using DORSARA;
using UnityEngine;
using UnityEngine.AI;

namespace Example
{
    // What some levels add to the level builder's three enemies (Level01 keeps only those): Level02 a second enemy in
    // the west back room, which the room alerts when its neighbour dies; Level03 a west enemy that takes two hits
    // (HasBulletWast), so the first makes it dodge; Level04 a west enemy that patrols its room; Level05 a door in the
    // west doorway, in the west enemy's way, with its DoorHotness and an enemy behind it (Enemy4), and the door watcher
    // (the plain EnemyBaseContextProvider, the one enemy besides the boss whose UnitBaseContext the door scanner and
    // scorer read).
    public static class Enemies
    {
        public const int DoorLayer = 15;

        public static void Build(LevelItemData level, AIManager ai, BasicContextProvider[] enemies)
        {
            if (level.Scene == "Level02")
                LevelScenes.BuildEnemy("Enemy4", new Vector3(-13, 0, 6), EnemyWeaponEquip.Type.Pistol, ai, LevelScenes.Doorways[0]);
            if (level.Scene == "Level03")
                enemies[0].HasBulletWast = true;
            if (level.Scene == "Level04")
                enemies[0]._patrolPath = new[] { B.Go("PatrolPoint1", null, new Vector3(-12, 0, 12)).transform, B.Go("PatrolPoint2", null, new Vector3(-6, 0, 12)).transform };
            if (level.Scene == "Level05")
            {
                Door(LevelScenes.Doorways[0]);
                // behind the door, within its DoorOpponent's reach: a shot at the door kills it
                LevelScenes.BuildEnemy("Enemy4", new Vector3(-11, 0, 5.5f), EnemyWeaponEquip.Type.Pistol, ai, LevelScenes.Doorways[0]);
                Watcher(new Vector3(-12, 0, 9));
            }
        }

        // It observes the doors in range and walks to the sampled position that the door scorer ranks first: the
        // distance to the nearest door weighs negatively, so it keeps watch behind the door.
        static void Watcher(Vector3 pos)
        {
            var go = B.Go("DoorWatcher", null, pos);
            // inactive until its fields are set: its Awake makes the context from the agent
            go.SetActive(false);
            B.Add<EnemyBaseContextProvider>(go, "_navMeshAgent", B.Add<NavMeshAgent>(go), "_animator", B.Add<Animator>(go));
            var utility = B.Add<UtilityAIComponent>(go);
            utility.AddAI(new UtilityAI("Scan") { defaultAction = new EnemyScanForPositions() }, 1f);
            utility.AddAI(new UtilityAI("Doors") { defaultAction = new EnemyScanForDoorObservations { observationsLayer = Layers.Mask(DoorLayer) } }, 1f);
            var move = new EnemyMoveToBestPosition();
            move.scorers.Add(new EnemyDistanceToDoor { score = -1f });
            utility.AddAI(new UtilityAI("Move") { defaultAction = move }, 1f);
            go.SetActive(true);
        }

        // For `state`: the door watcher with the doors it observed, and each door's hotness (seconds left of the ten
        // after someone passed).
        public static string State()
        {
            var s = "";
            foreach (var w in Object.FindObjectsOfType<EnemyBaseContextProvider>())
                s += ", " + w.name + " at " + Commands.V(w.transform.position) + " observed [" + string.Join(", ", ((UnitBaseContext)w.GetContext(System.Guid.Empty)).doorObservations.Select(d => d.name)) + "]";
            foreach (var d in Object.FindObjectsOfType<DoorHotness>())
                s += ", " + d.name + " hot " + Commands.F(d.TimeSincePlayerPassedThrough);
            return s;
        }

        // A destructible door in a doorway, swung open into the room (so the way stays open), with its DoorOpponent (a
        // shot at the door kills the enemies close behind it), and the DoorHotness trigger (on the Door layer) in the
        // doorway that someone passing through enters.
        static void Door(Vector3 doorway)
        {
            LayerMask.SetLayerName(DoorLayer, "Door");
            var door = B.Go("WestDoor", null, doorway + new Vector3(-0.9f, 1.5f, 1f));
            door.transform.rotation = Quaternion.Euler(0, 90, 0);
            door.layer = Layers.Obstacle;
            B.Add<BoxCollider>(door).size = new Vector3(2, 3, 0.2f);
            B.Add<AudioSource>(door);
            var body = B.Add<Rigidbody>(door);
            body.isKinematic = true;
            var behavior = B.Add<DoorBehavior>(door, "Health", 3f, "_doorObject", door.transform, "_rigidBody", body, "_isDestructible", true);
            LevelPrefabs.Art(behavior, "UIPrompt", "_doorComplete", "_doorBroken", "_doorDestroyed", "_fxParticleSystem", "_doorRayBlocker");
            B.Add<MeshRenderer>((GameObject)B.Get(behavior, "_doorComplete"));
            B.Add<DoorOpponent>(door, "_itemLayer", (LayerMask)Layers.Mask(Layers.Enemy));
            var hot = B.Go("WestDoorHotness", null, doorway + new Vector3(0.1f, 1.5f, 0));
            hot.layer = DoorLayer;
            var volume = B.Add<BoxCollider>(hot);
            volume.isTrigger = true;
            volume.size = new Vector3(1.6f, 2.8f, 0.8f);
            B.Add<DoorHotness>(hot);
        }
    }
}
