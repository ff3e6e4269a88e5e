using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DORSARA;
using DORSARA.EnemyUnitBase;
using DORSARA.EnemyUnitBase.Actions;
using DORSARA.EnemyUnitBase.Scanners;
using DORSARA.EnemyUnitBase.Scorer;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    // The boss of a chapter's last level (LevelItemData.IsBossLevel) and the two units of Level06, each with its AI.
    public static class Bosses
    {
        // The boss waits behind the south wall, out of the player's sight, runs after him along z (EnemyBossContextProvider.Update), then
        // to its waypoints; past the last one it keeps its place and fights.
        public static readonly Vector3 BossStart = new Vector3(-8, 0, -19);
        public static readonly Vector3[] BossWaypoints = { new Vector3(-5, 0, 0), new Vector3(5, 0, 0) };
        public const int UnitLevel = 5;
        public static readonly Vector3[] UnitWaypoints = { new Vector3(-10, 0, -10), new Vector3(-10, 0, -1), new Vector3(10, 0, -1) };
        public static readonly Vector3 ArmedUnitStart = new Vector3(4, 0, -8);

        public static void Build(LevelItemData level, GameObject player)
        {
            if (level.IsBossLevel) BuildBoss(player);
            if (level.LevelIndex == UnitLevel)
            {
                BuildUnit("Unit", UnitWaypoints[0], 0, UnitAI());
                BuildUnit("ArmedUnit", ArmedUnitStart, 20, UnitAI(armed: true));
            }
        }

        static Transform[] Points(string name, Vector3[] at)
        {
            var points = new Transform[at.Length];
            for (int i = 0; i < at.Length; i++) points[i] = B.Go(name + i, null, at[i]).transform;
            return points;
        }

        // The boss: nav agent, animator with its two evades (EvadeDoneBoss), the hit capsule on the enemy layer that the
        // player's weapons damage (IHasHealth), twelve ragdoll bones, its pistol (EnemyBaseWeaponEquip), the health bar
        // prefab and its AI.
        static void BuildBoss(GameObject player)
        {
            // the boss framing: PlayerBaseCamera reads IsBossCamera in Awake (after this build) and marks the level a boss level in Start
            var camera = player.GetComponent<PlayerBaseCamera>();
            camera.IsBossCamera = true;
            camera.CameraVectorY = 6f;
            // up by the boss's waypoints the player walks into the trigger that gives the framing back to him
            var trigger = B.Go("BossCameraTrigger", null, new Vector3(0, 1, 1));
            var box = B.Add<BoxCollider>(trigger);
            box.isTrigger = true;
            box.size = new Vector3(26, 2, 1);
            B.Add<ChangeBossCameraTrigger>(trigger, "_PlayerBaseCamera", camera);
            var go = B.Go("Boss", null, BossStart);
            go.layer = Layers.Enemy;
            go.tag = "HitBox";
            var agent = B.Add<NavMeshAgent>(go);
            var animator = B.Add<Animator>(go);
            var evade = ScriptableObject.CreateInstance<EvadeDoneBoss>();
            animator.AddState("EvadeBoss", "EvadeBoss", 0.3f, 0, evade);
            animator.AddState("EvadeForward", "EvadeForward", 0.8f, 0, evade);
            var capsule = B.Add<CapsuleCollider>(go);
            capsule.center = new Vector3(0, 1, 0);
            capsule.height = 2f;
            var bones = new Rigidbody[12];
            for (int i = 0; i < bones.Length; i++)
            {
                bones[i] = B.Add<Rigidbody>(B.Go("Bone" + i, go.transform, new Vector3(0, 0.15f * i, 0)));
                bones[i].isKinematic = true;
            }
            var hud = B.Ui("BossHealthCanvas");
            B.Add<Canvas>(hud);
            B.Add<CanvasGroup>(hud);
            LevelPrefabs.Ui<Slider>("BossHealth", hud.transform);
            LevelPrefabs.Ui<Text>("BossName", hud.transform);
            B.Add<EnemyBossContextProvider>(go, "_health", 3, "_walkSpeed", 3f, "_uiBossPrefab", LevelPrefabs.Prefab(hud), "BossName", "THE BOSS",
                "_animator", animator, "_navMeshAgent", agent, "_waypoints", new List<Transform>(Points("BossWaypoint", BossWaypoints)),
                "_capsuleCollider", capsule, "_ragodollRigidbodies", bones, "_player", player.transform);
            var attach = B.Go("PistolAttach", go.transform, new Vector3(0.3f, 1.3f, 0.4f));
            B.Add<EnemyBaseWeaponEquip>(go, "_weaponType", EnemyBaseWeaponEquip.Type.Pistol, "_attach", attach.transform);
            var utility = B.Add<UtilityAIComponent>(go);
            foreach (var (brain, interval) in BossAI()) utility.AddAI(brain, interval);
        }

        // The boss's options from the project's UnitBaseContext scorers and actions: when it stands, past the player,
        // it goes to its next waypoint; at the end of them it stays (EnemyBossMoveToDestination). It fires while it
        // sees the player, and every five seconds, with the player ahead, it rolls forward.
        public static IEnumerable<(UtilityAI, float)> BossAI()
        {
            var move = new UtilityAI("BossMove") { defaultScore = 60f };
            move.Add(new EnemyBossMoveToDestination(), new EnemyHasReachedEndWaypoint { score = 100f });
            move.Add(new EnemyMoveToWaypoint(), new EnemyIsIdle { threshold = 0.01f, score = 70f }, new EnemyIsTargetAhead { score = -50f });
            yield return (move, 0.5f);
            var combat = new UtilityAI("BossCombat") { defaultScore = 60f };
            combat.Add(new EnemyAttackTarget(), new EnemyCanSeeTarget { score = 70f });
            combat.Add(new EnemyEvade(), new EnemyCanEvadeForward { score = 30f }, new EnemyTimeSinceLaseEvade { not = true, threshold = 5f, score = 30f },
                new EnemyIsTargetAhead { score = 20f });
            yield return (combat, 0.1f);
        }

        // A unit: its context provider with its ammo and the waypoints it patrols, nav agent, animator, the visibility its Update
        // reads, and its AI.
        static void BuildUnit(string name, Vector3 at, int ammo, IEnumerable<(UtilityAI, float)> ai)
        {
            var go = B.Go(name, null, at);
            var agent = B.Add<NavMeshAgent>(go);
            B.Add<EnemyUnitBaseContextProvider>(go, "_navMeshAgent", agent, "_animator", B.Add<Animator>(go), "_rigidbody", new Rigidbody[0],
                "_colliders", new Collider[0], "_waypoints", Points(name + "Waypoint", UnitWaypoints), "AnimationsSpeed", 2.5f, "_ammo", ammo,
                "_enemyIsVisible", CameraCoop.Visible("Visible", go), "_enemyIsVisibleBig", CameraCoop.Visible("VisibleBig", go));
            var utility = B.Add<UtilityAIComponent>(go);
            foreach (var (brain, interval) in ai) utility.AddAI(brain, interval);
        }

        // The unit's own scorers and actions: it scans the ground around it; with ammo and its target in sight it fights,
        // moving to a random scanned position whenever it stands; otherwise it patrols (a random point by the next waypoint).
        // The armed unit moves to the scanned position its scorers rank best (UniteMoveToBestPosition), a new one every 3 s.
        public static IEnumerable<(UtilityAI, float)> UnitAI(bool armed = false)
        {
            yield return (new UtilityAI("UnitScan") { defaultAction = new UnitScanForPositions() }, 1f);
            var patrol = new UnitPatrol();
            patrol.scorers.Add(new UnitRandomScore { MaxRandom = 1f });
            var fight = armed ? new UniteMoveToBestPosition() : (ActionWithOptions<Vector3>)new UnitMoveToRandomPosition();
            fight.scorers.Add(new UnitRandomScore { MaxRandom = 1f });
            var unit = new UtilityAI("Unit") { defaultAction = patrol, defaultScore = 60f };
            unit.Add(fight, new UnitCanSeeTarget { score = 40f }, new UnitAmmoCount { score = 40f });
            yield return (unit, armed ? 3f : 0.5f);
        }

        // For `state`: the boss (its state and health) and the units (where each is and where it goes).
        public static string State()
        {
            var s = "";
            foreach (var b in Object.FindObjectsOfType<EnemyBossContextProvider>())
                s += ", boss " + b.BossName + " " + b.EnemyState + " health " + b.health + " (bar " + Commands.F(((Slider)B.Get(b, "_healthSlider")).value)
                     + ") at " + Commands.V(b.position) + ", camera " + (Object.FindObjectOfType<PlayerBaseCamera>().IsBossCamera ? "boss" : "player");
            foreach (var u in Object.FindObjectsOfType<EnemyUnitBaseContextProvider>())
                s += ", unit " + u.name + " at " + Commands.V(u.position) + " to " + Commands.V(u.navMeshAgent.destination);
            return s;
        }
    }
}
