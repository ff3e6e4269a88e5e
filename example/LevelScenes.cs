using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using DORSARA;
using DORSARA.NewStuff.Scorer;
using RootMotion.Dynamics;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

namespace Example
{
    // The playable levels: one scene per LevelItemData.Scene of GameData.Levels, all from the same builder,
    // and the Resources prefabs the level scripts load ("EffectsPool", "Pickup<Weapon>Base").
    public static class LevelScenes
    {
        public static readonly Vector3 PlayerStart = new Vector3(0, 0, -6);
        // One enemy in each of the three back rooms, facing its doorway: none sees the player's start, so they
        // keep their posts while the weapon is picked, until the player comes into their line of sight.
        public static readonly Vector3[] EnemyStarts = { new Vector3(-9, 0, 10), new Vector3(9, 0, 10), new Vector3(2, 0, 11) };
        public static readonly Vector3[] Doorways = { new Vector3(-9, 0, 4), new Vector3(9, 0, 4), new Vector3(0, 0, 4) };

        public static void Register()
        {
            Layers.Name();
            Engine.Build(() =>
            {
                var bullet = LevelPrefabs.Bullet();
                var pickupUi = LevelPrefabs.PickupUi();
                Resources.Register("EffectsPool", LevelPrefabs.EffectsPool());
                foreach (var data in GameData.Weapons)
                {
                    var pickup = LevelPrefabs.Pickup(data, bullet, pickupUi);
                    data.PrefabObject = pickup;
                    Resources.Register(pickup.name, pickup);
                }
            });
            foreach (var level in GameData.Levels.LevelItemData)
            {
                var l = level;
                SceneManager.RegisterScene(l.Scene, () => Build(l));
            }
            SceneManager.RegisterScene(CameraCoop.Scene, () => Build(GameData.Levels.LevelItemData[0], true));
        }

        public static void Build(LevelItemData level, bool twoPlayers = false)
        {
            B.Go("Level " + level.LevelName);
            var layers = B.Add<LayersHelper>(B.Go("LayersHelper"));
            layers.playerLayer = Layers.Mask(Layers.Player);
            layers.enemyLayer = Layers.Mask(Layers.Enemy);
            layers.obstacleLayer = Layers.Mask(Layers.Obstacle);
            layers.coverLayer = Layers.Mask(Layers.Obstacle);
            layers.staticLayer = Layers.Mask(Layers.Obstacle, Layers.Floor);
            layers.roomLayer = Layers.Mask(Layers.Room);
            B.Add<LayersManagerComponent>(layers.gameObject, "unitsLayer", (LayerMask)Layers.Mask(Layers.Player, Layers.Enemy), "obstacleLayer", (LayerMask)Layers.Mask(Layers.Obstacle));

            // the Cinemachine brain puts the camera where the live virtual camera stands (PlayerBaseCamera's, 20 above
            // the point it frames)
            var cam = B.Go("Main Camera", null, new Vector3(0, 20.3f, 0));
            cam.tag = "MainCamera";
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            B.Add<Camera>(cam).nearClipPlane = 0.3f;
            B.Add<Cinemachine.CinemachineBrain>(cam);
            B.Add<GlobalEnemyManager>(B.Go("GlobalEnemyManager")); // after the camera: its Awake keeps Camera.main
            if (EventSystem.current == null)
            {
                var es = B.Go("EventSystem");
                B.Add<EventSystem>(es);
                B.Add<StandaloneInputModule>(es);
            }

            BuildRoom();
            var data = B.Go("LevelData");
            B.Add<LevelDataBase>(data);
            B.Add<LevelObjectiveTime>(data, "ObjectiveDescription", "Finish in time", "ObjectictiveValueDescription", "TIME", "ValueLimit", level.LevelTime, "Score", 1, "ObjectiveType", LevelObjectiveBase.Type.UnderTimer);
            B.Add<LevelObjectiveShootsFired>(data, "ObjectiveDescription", "Few shots", "ObjectictiveValueDescription", "SHOTS", "ValueLimit", 20f, "Score", 1, "ObjectiveType", LevelObjectiveBase.Type.UnderInt);
            B.Add<LevelObjectiveTimesReloaded>(data, "ObjectiveDescription", "Few reloads", "ObjectictiveValueDescription", "RELOADS", "ValueLimit", 3f, "Score", 1, "ObjectiveType", LevelObjectiveBase.Type.UnderInt);
            B.Add<LevelBase.LevelBaseChallenges>(data);
            B.Add<BasicSavingOnLevelLoad>(data);

            var player = BuildPlayer();
            if (twoPlayers) CameraCoop.Join(player);
            PlayerExtras.PlaceWeapon();
            var ai = B.Add<AIManager>(B.Go("AIManager"), "_playerAi", player.GetComponent<PlayerAI>());
            // the rooms as the walls part them: the front room and the three back rooms behind its doorways, each an
            // AIRoom whose neighbours are the rooms its doorways open to; their solid boxes are on the Room layer that
            // ScanForRooms queries, which the layer collision matrix leaves out of every collision
            for (int l = 0; l < 32; l++) Physics.IgnoreLayerCollision(Layers.Room, l);
            var front = Room("AIRoom", new Vector3(0, 1, -5), new Vector3(27, 2, 17), ai);
            var back = new AIRoom[Doorways.Length];
            for (int i = 0; i < back.Length; i++) back[i] = Room("AIRoomBack" + (i + 1), new Vector3(Doorways[i].x, 1, 9), new Vector3(Doorways[i].x == 0 ? 7.5f : 9, 2, 9), ai, front);
            B.Set(front, "_nearbyRooms", back);
            var types = new[] { EnemyWeaponEquip.Type.Pistol, EnemyWeaponEquip.Type.SMG, EnemyWeaponEquip.Type.Shotgun };
            var enemies = new BasicContextProvider[EnemyStarts.Length];
            for (int i = 0; i < EnemyStarts.Length; i++) enemies[i] = BuildEnemy("Enemy" + (i + 1), EnemyStarts[i], types[i], ai, Doorways[i]);
            Enemies.Build(level, ai, enemies);
            Bosses.Build(level, player);
            MusicPrompts.Level(level);
        }

        static AIRoom Room(string name, Vector3 pos, Vector3 size, AIManager ai, params AIRoom[] nearby)
        {
            var room = Block(name, pos, size, Layers.Room);
            return B.Add<AIRoom>(room, "AiManager", ai, "_nearbyRooms", nearby, "characterLayers", (LayerMask)Layers.Mask(Layers.Player, Layers.Enemy));
        }

        static GameObject Block(string name, Vector3 pos, Vector3 size, int layer)
        {
            var go = B.Go(name, null, pos);
            go.layer = layer;
            B.Add<BoxCollider>(go).size = size;
            return go;
        }

        // Floor, walls, three back rooms, a cover, and the world around them (doors, props, windows, effects).
        static void BuildRoom()
        {
            Block("Floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), Layers.Floor);
            Block("WallNorth", new Vector3(0, 1.5f, 14), new Vector3(30, 3, 1), Layers.Obstacle);
            Block("WallEast", new Vector3(14, 1.5f, 0), new Vector3(1, 3, 30), Layers.Obstacle);
            Block("Cover", new Vector3(8, 0.5f, -2), new Vector3(2, 1, 1), Layers.Obstacle);
            // the back of the room: a wall at z = 4 with three 2 m doorways (x = -9, 0, 9) into three rooms
            Block("WallInnerWest", new Vector3(-12, 1.5f, 4), new Vector3(4, 3, 1), Layers.Obstacle);
            Block("WallInnerMidWest", new Vector3(-4.5f, 1.5f, 4), new Vector3(7, 3, 1), Layers.Obstacle);
            Block("WallInnerMidEast", new Vector3(4.5f, 1.5f, 4), new Vector3(7, 3, 1), Layers.Obstacle);
            Block("WallInnerEast", new Vector3(12, 1.5f, 4), new Vector3(4, 3, 1), Layers.Obstacle);
            Block("WallRoomsWest", new Vector3(-4, 1.5f, 9), new Vector3(0.5f, 3, 9), Layers.Obstacle);
            Block("WallRoomsEast", new Vector3(4, 1.5f, 9), new Vector3(0.5f, 3, 9), Layers.Obstacle);
            World.Build(); // the south and west walls with their doors, props, windows and effects
        }

        // The player and its PlayerBase* components, with the inspector fields they read (a room without weapons sets nonWeaponLevel).
        internal static GameObject BuildPlayer(bool nonWeaponLevel = false, bool secondPlayer = false)
        {
            var go = B.Go("Player", null, PlayerStart);
            go.tag = "Player";
            go.layer = Layers.Player;
            var animator = B.Add<Animator>(go);
            // each weapon's reload trigger plays its reload state for a second; leaving it ends the reload
            var reload = ScriptableObject.CreateInstance<PlayerBaseReloadBehavior>();
            foreach (var weapon in new[] { "Pistol", "Shotgun", "Rifle", "SMG" })
                animator.AddState("Reload" + weapon, "Reload" + weapon, 1f, 1, reload);
            var body = B.Add<Rigidbody>(go);
            body.isKinematic = true;
            var capsule = B.Add<CapsuleCollider>(go);
            // the hit capsule reaches over the head: enemies aim past the player's chest height (BasicContextProvider.RotateLookAtTarget)
            capsule.center = new Vector3(0, 1.5f, 0);
            capsule.height = 3f;
            var controller = B.Add<CharacterController>(go);
            controller.center = new Vector3(0, 1, 0);
            var player = B.Add<PlayerBase>(go, "MasterMix", new AudioMixer(), "_meshRenderer", B.Add<SkinnedMeshRenderer>(B.Go("Body", go.transform)),
                "BloodMaterial", new Material((Shader)null), "IsNonWeaponLevel", nonWeaponLevel);
            B.Add<PlayerAI>(go, "_isAlive", true);
            B.Add<PlayerBaseEffectPool>(go);
            B.Add<DebugPlayerCharacterMovement>(go, "controller", controller, "_playerBase", player, "_animator", animator,
                "_layermask", (LayerMask)Layers.Mask(Layers.Obstacle), "hitFirst", B.Go("HitFirst", go.transform).transform);
            B.Add<PlayerBaseAiming>(go);
            B.Add<PlayerBaseCrosshair>(go);
            var attach = B.Go("WeaponAttach", go.transform, new Vector3(0.3f, 1.3f, 0.4f));
            B.Add<PlayerBaseWeaponHandler>(go, "_weaponAttachRoot", attach.transform);
            B.Add<PlayerBaseEquipWeapon>(go);
            B.Add<PlayerBaseDamage>(go, "_playerBase", player);
            B.Add<PlayerBaseDiveAction>(go, "_playerBase", player, "_animator", animator, "_rigidBody", body, "_collider", capsule,
                "_layerMask", (LayerMask)Layers.Mask(Layers.Floor, Layers.Obstacle), "_playerColliders", new Collider[0]);
            var fbik = B.Add<FullBodyBipedIK>(go);
            fbik.solver.leftHandEffector.bone = B.Go("LeftHand", go.transform, new Vector3(-0.3f, 1.3f, 0.3f)).transform;
            fbik.solver.rightHandEffector.bone = B.Go("RightHand", go.transform, new Vector3(0.3f, 1.3f, 0.3f)).transform;
            B.Add<GrounderFBBIK>(go);
            var ik = B.Add<PlayerBaseIKAiming>(go, "aim", B.Add<AimIK>(go), "lookAt", B.Add<LookAtIK>(go), "animator", animator, "_playerBase", player,
                "_layerMask", (LayerMask)Layers.Mask(Layers.Obstacle), "_grounder", go.GetComponent<GrounderFBBIK>(),
                "_rightHandBones", new IKSolver.Bone[0], "_leftHandBones", new IKSolver.Bone[0], "_recoilCurve", new AnimationCurve());
            LevelPrefabs.Art(ik, "_leftHandTransform", "_rightHandTransform", "_dualPistolHandTransform");
            LevelPrefabs.PostFx(B.Add<PlayerBasePostFx>(go));
            // the second player shares the first one's view, HUD and level menus
            if (secondPlayer) return go;
            // the view's sway, 0.2 across and up the screen at gain 1, which each shot raises (PlayerBaseCamera.OnWeaponFired)
            var noise = ScriptableObject.CreateInstance<Cinemachine.NoiseSettings>();
            noise.PositionNoise = new[] { new Cinemachine.NoiseSettings.TransformNoiseParams {
                X = new Cinemachine.NoiseSettings.NoiseParams { Frequency = 7f, Amplitude = 0.2f },
                Y = new Cinemachine.NoiseSettings.NoiseParams { Frequency = 9f, Amplitude = 0.2f } } };
            B.Add<PlayerBaseCamera>(go, "_noiseSettings", noise);
            LevelPrefabs.Hud(B.Add<PlayerBaseHUD>(go), player);
            LevelPrefabs.KillCam(B.Add<PlayerBaseKillCam>(go), player);
            B.Add<PlayerBasePauseMenu>(go, "_pauseMenuPrefab", LevelMenus.PauseMenu());
            PlayerExtras.AddTo(go); // punch, weapon pickup, rumble
            return go;
        }

        // An enemy: context provider, nav agent, animator with the behaviours the provider reads, its hit box on the
        // enemy layer (where ScanForDeadEnemies looks for the provider), the weapon (loaded from the Pickup prefab),
        // puppet with the hips' body, aim controller, and its AI.
        internal static BasicContextProvider BuildEnemy(string name, Vector3 pos, EnemyWeaponEquip.Type weapon, AIManager ai, Vector3 lookAt)
        {
            var go = B.Go(name, null, pos);
            go.transform.rotation = Quaternion.LookRotation((lookAt - pos).OnlyXZ());
            go.layer = Layers.Enemy;
            go.tag = "HitBox";
            var box = B.Add<BoxCollider>(go);
            box.center = new Vector3(0, 1, 0);
            box.size = new Vector3(0.6f, 1.8f, 0.6f);
            B.Add<Rigidbody>(go).isKinematic = true; // the moving body that doors' and props' triggers feel
            var animator = B.Add<Animator>(go);
            // the three dodges, each with its EvadeNewDodge and the shared EvadeDone, and the reload on layer 1
            var evadeDone = ScriptableObject.CreateInstance<EvadeDone>();
            foreach (var dodge in new[] { "EvadeLeft", "EvadeRight", "EvadeForward" })
                animator.AddState(dodge, dodge, 0.8f, 0, ScriptableObject.CreateInstance<EvadeNewDodge>(), evadeDone);
            animator.AddState("Reload", "Reloading", 1.5f, 1, ScriptableObject.CreateInstance<EnemyReloadBehavior>());
            var agent = B.Add<NavMeshAgent>(go);
            B.Add<LocomotionSimpleAgent>(go, "ChangeUpdate", true);
            var puppet = B.Add<PuppetMaster>(B.Go("PuppetMaster", go.transform));
            var visible = CameraCoop.Visible("Visible", go);
            var visibleBig = CameraCoop.Visible("VisibleBig", go);
            CameraCoop.Enemy(go, visible, visibleBig);
            var aim = B.Add<AimController>(go);
            aim.ik = B.Add<AimIK>(go);
            // the ragdoll under the puppet (off until the death): the Hips body is its muscle, its box a hit box
            var hips = B.Go("Hips", puppet.transform, new Vector3(0, 1, 0));
            hips.tag = "HitBox";
            B.Add<BoxCollider>(hips).size = new Vector3(0.4f, 0.4f, 0.4f);
            var hipsBody = B.Add<Rigidbody>(hips);
            hipsBody.isKinematic = true;
            puppet.muscles = new[] { new Muscle { rigidbody = hipsBody } };
            var attach = B.Go("PistolAttach", go.transform, new Vector3(0.3f, 1.3f, 0.4f));
            var context = B.Add<BasicContextProvider>(go, "_animator", animator, "_aiManager", ai, "_puppetMaster", puppet,
                "_enemyIsVisible", visible, "_enemyIsVisibleBig", visibleBig, "_aggressiveness", 0.5f, "difficulty", 1f,
                "_patrolPath", new Transform[0], "_pointOfInterest", new Transform[0], "_Rigidbody", hipsBody, "KillCamFollow", hips.transform,
                "_aimController", aim, "_PlayableDirector", B.Add<PlayableDirector>(go), "navMeshAgent", agent,
                "_materialRandom", new Material[0], "_materialRandomBlood", new Material[0]);
            B.Add<EnemyHitBoxBroadcast>(go, "Enemy", context, "RigidBody", hipsBody);
            context._weaponEquio = B.Add<EnemyWeaponEquip>(go, "_weaponType", weapon, "_attach", attach.transform, "_context", context);
            var utility = B.Add<UtilityAIComponent>(go);
            foreach (var (brain, interval) in EnemyAI()) utility.AddAI(brain, interval);
            return context;
        }

        // A plain AI from the project's scorers and actions: scan for positions, the enemy's room, the player and dead
        // allies; keep the post or walk the patrol path, and move to a good position once attacking; attack a player in
        // sight (a brave enemy), fire, reload an empty clip, drop to alert and then to rest when the player stays
        // away; dodge now and then while attacking.
        public static IEnumerable<(UtilityAI, float)> EnemyAI()
        {
            yield return (new UtilityAI("Scan") { defaultAction = new ScanForPositions { samplingRange = 12f, samplingDensity = 1.5f } }, 1f);
            yield return (new UtilityAI("Rooms") { defaultAction = new ScanForRooms() }, 1f);
            yield return (new UtilityAI("Sight") { defaultAction = new ScanForPlayer() }, 0.1f);
            yield return (new UtilityAI("Dead") { defaultAction = new ScanForDeadEnemies() }, 1f);
            var move = new MoveToBestPosition();
            move.scorers.Add(new BestDistanceToPlayer { minDistance = 3f, maxDistance = 15f, score = 20f });
            move.scorers.Add(new LOSToPlayer { score = 10f });
            // a position near the player is hot: up to 5 more within 5 m
            move.scorers.Add(new EnemyHowHotIsADoor { score = 5f });
            // out of combat an enemy keeps its post (a qualifier without an action); once it attacks it moves
            var moving = new UtilityAI("Move") { defaultAction = move };
            moving.Add(null, new IsInState { state = BasicContextProvider.State.Attack, not = true, score = 1f });
            yield return (moving, 1f);
            // a resting enemy with a patrol path walks it, one point a run
            var patrol = new UtilityAI("Patrol") { defaultScore = 1f };
            patrol.Add(new StartPatrolling(), new IsInState { state = BasicContextProvider.State.Idle, score = 1f }, new HasPatrolPoints { score = 1f });
            yield return (patrol, 3f);
            var empty = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.01f, 0f), new Keyframe(1f, 0f));
            // a qualifier acts only when it scores above 60: attack when the player is seen and the enemy is not
            // attacking yet, if brave enough (30 + 20 + a young grunt's 164 x 0.1), reload an empty clip (90), fire while
            // attacking and seeing the player (60 + 20); with the player unseen after the attack's cooldown, alert
            // (35 + 35); rest after the alert's cooldown (70)
            var combat = new UtilityAI("Combat") { defaultScore = 60f };
            combat.Add(new SetState { state = BasicContextProvider.State.Attack }, new CanSeePlayer { score = 30f },
                new IsInState { state = BasicContextProvider.State.Attack, not = true, score = 20f }, new BraveAttackScore { score = 0.1f });
            combat.Add(new ReloadWeapon(), new AmmoCurve { curve = empty, score = 90f });
            combat.Add(new FireAtTarget(), new CanSeePlayer { score = 60f }, new IsInState { state = BasicContextProvider.State.Attack, score = 20f });
            combat.Add(new SetState { state = BasicContextProvider.State.Alert }, new IsInState { state = BasicContextProvider.State.Attack, score = 35f },
                new CanSeePlayer { not = true, score = 35f }, new AlertCoolDown { state = BasicContextProvider.State.Attack, score = -70f });
            combat.Add(new SetState { state = BasicContextProvider.State.Idle }, new IsInState { state = BasicContextProvider.State.Alert, score = 70f },
                new AlertCoolDown { state = BasicContextProvider.State.Alert, score = -70f });
            yield return (combat, 0.1f);
            // while attacking, dodge when CanEvade rolls it (50 + 20); an evading enemy goes to its best evade
            // position, or attacks again when none is sampled (70)
            var evade = new UtilityAI("Evade") { defaultScore = 60f };
            evade.Add(new EvadeMove(), new CanEvade { score = 50f }, new IsInState { state = BasicContextProvider.State.Attack, score = 20f });
            evade.Add(new EvadToBestPosition(), new IsInState { state = BasicContextProvider.State.Evade, score = 70f });
            yield return (evade, 0.5f);
        }
    }
}
