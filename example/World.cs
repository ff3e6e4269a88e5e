using _DORSARA.PostFilters;
using _DORSARA.PropDetail.Scripts;
using DORSARA;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Example
{
    // The level's world around the README session's paths (the player's dives along z = -5, the shots through the
    // doorways at z = 4): the south wall's openings with a swinging door, a crate, a sliding door and a door that
    // enemies push; a destructible door in the west wall; a table of breakable props and an explosive barrel in the
    // south half; two windows in the east wall; a fan, a rotating sign, a pulsing light, the sun, the frame cap and the
    // debug tool that breaks what is under the mouse.
    // And the cutscenes' camera rig (CameraSwitchControl) and post effects (grayscale, gamma).
    public static class World
    {
        // the south wall's openings: the enemy door, the sliding door, the swinging door, the crate; the last two lie where
        // no enemy sees from its post (between the middle and the east room's view through their doorways)
        public static readonly float[] SouthOpenings = { -9, -4, 1.5f, 4.5f };

        static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, int layer = 0, bool trigger = false)
        {
            var go = B.Go(name, parent, pos);
            go.layer = layer;
            var box = B.Add<BoxCollider>(go);
            box.size = size;
            box.isTrigger = trigger;
            return go;
        }

        // A body that turns about its hinge (its own origin) and is not moved by gravity: what the door's hinge joint keeps.
        static Rigidbody Leaf(string name, Transform parent, Vector3 hinge, Vector3 center, Vector3 size)
        {
            var leaf = Box(name, parent, hinge, size, Layers.Obstacle);
            leaf.GetComponent<BoxCollider>().center = center;
            var body = B.Add<Rigidbody>(leaf);
            body.useGravity = false;
            body.mass = 0.1f;
            body.angularDrag = 1f;
            return body;
        }

        public static void Build()
        {
            // the south wall with its four 2 m openings; the west wall with the door's, which stands on the wall's inner face
            for (int i = 0; i <= SouthOpenings.Length; i++)
            {
                float from = i == 0 ? -15 : SouthOpenings[i - 1] + 1, to = i == SouthOpenings.Length ? 15 : SouthOpenings[i] - 1;
                Box("WallSouth" + i, null, new Vector3((from + to) / 2, 1.5f, -14), new Vector3(to - from, 3, 1), Layers.Obstacle);
            }
            Box("WallWest0", null, new Vector3(-14, 1.5f, -12), new Vector3(1, 3, 6), Layers.Obstacle);
            Box("WallWest1", null, new Vector3(-14, 1.5f, 4), new Vector3(1, 3, 22), Layers.Obstacle);
            Doors();
            Props();
            Windows();
            Effects();
        }

        static void Doors()
        {
            // the west door: shots break it (DoorBehavior with its DoorOpponent, which kills enemies close behind it)
            var door = B.Go("Door", null, new Vector3(-13, 0, -8));
            B.Add<AudioSource>(door);
            var leaf = Leaf("DoorLeaf", door.transform, new Vector3(0, 0, -1), new Vector3(0, 1.5f, 1), new Vector3(0.2f, 3, 1.9f));
            var blocker = Box("DoorRayBlocker", door.transform, new Vector3(0, 1.5f, 0), new Vector3(0.2f, 3, 2), Layers.Obstacle, true);
            var behavior = B.Add<DoorBehavior>(door, "Health", 3f, "_doorObject", leaf.transform, "_rigidBody", leaf, "_isDestructible", true,
                "_doorRayBlocker", blocker.GetComponent<BoxCollider>());
            LevelPrefabs.Art(behavior, "UIPrompt", "_doorComplete", "_doorBroken", "_doorDestroyed", "_fxParticleSystem");
            ((GameObject)B.Get(behavior, "_doorComplete")).transform.SetParent(leaf.transform, true);
            B.Add<MeshRenderer>((GameObject)B.Get(behavior, "_doorComplete"));
            ((GameObject)B.Get(behavior, "_doorBroken")).SetActive(false);
            ((GameObject)B.Get(behavior, "_doorDestroyed")).SetActive(false);
            B.Add<DoorOpponent>(door, "_itemLayer", (LayerMask)Layers.Mask(Layers.Enemy));

            // a swinging door, animated open away from whoever walks into one of its two sides
            var swing = B.Go("SwingDoor", null, new Vector3(SouthOpenings[2], 0, -14));
            var swingDoor = B.Add<DoorOpenSwing>(swing, "animator", B.Add<Animator>(B.Go("SwingDoorLeaf", swing.transform)));
            foreach (var inside in new[] { true, false })
                B.Add<DoorOpenDetection>(Box(inside ? "SwingDoorInside" : "SwingDoorOutside", swing.transform, new Vector3(0, 1.5f, inside ? 1.2f : -1.2f), new Vector3(2, 3, 1.2f), 0, true),
                    "doorSwing", swingDoor, "isInside", inside);

            // a sliding door: its two halves open while someone is in front of it and close 5 s after
            var slide = Box("SlideDoor", null, new Vector3(SouthOpenings[1], 1.5f, -14), new Vector3(2, 3, 3.4f), 0, true);
            B.Add<DoorOpenSlide>(slide, "_animatorLeft", B.Add<Animator>(B.Go("SlideDoorLeft", slide.transform)),
                "_aniamtorRight", B.Add<Animator>(B.Go("SlideDoorRight", slide.transform)), "closeTimer", 5f);

            // a door that whoever comes through (the enemies) pushes open with a torque; DoorBehavior's poll hears it open
            var enemyDoor = B.Go("EnemyDoor", null, new Vector3(SouthOpenings[0], 0, -14));
            B.Add<AudioSource>(enemyDoor);
            var enemyLeaf = Leaf("EnemyDoorLeaf", enemyDoor.transform, new Vector3(-1, 0, 0), new Vector3(1, 1.5f, 0), new Vector3(1.9f, 3, 0.2f));
            B.Add<DoorBehavior>(enemyDoor, "_doorObject", enemyLeaf.transform, "_rigidBody", enemyLeaf);
            var opener = B.Add<DoorOpenerEnemy>(enemyDoor, "rigidBody", enemyLeaf);
            foreach (var inside in new[] { true, false })
                B.Set(opener, inside ? "inside" : "outside", B.Add<DoorOpenerCollision>(Box(inside ? "EnemyDoorInside" : "EnemyDoorOutside", enemyDoor.transform,
                    new Vector3(0, 1.5f, inside ? 1.2f : -1.2f), new Vector3(2, 3, 1.2f), 0, true), "_mainDoor", opener, "inside", inside));
        }

        static ParticleSystem Particles(string name, Transform parent) => B.Go(name, parent).AddComponent<ParticleSystem>();

        static void Props()
        {
            // a crate in the south wall's last opening: a shot at 1.5 m breaks it (its remains and dust come in its place)
            var crate = Box("Crate", null, new Vector3(SouthOpenings[3], 1, -14), new Vector3(2, 2, 1), Layers.Obstacle);
            crate.tag = "Destructible";
            B.Add<AudioSource>(crate);
            B.Add<DestructionSystem>(crate, "health", 1, "remains", LevelPrefabs.Prefab(B.Go("CrateRemains")),
                "effect", LevelPrefabs.Prefab(Particles("CrateDust", null).gameObject));

            // an explosive barrel: its shards fly up and out from the blast at its foot, its fire plays, its intact body goes
            var barrel = Box("Barrel", null, new Vector3(-11, 1, -11), new Vector3(1, 2, 1), Layers.Obstacle);
            barrel.tag = "Explosive";
            var shards = new ShardsBase[3];
            for (int i = 0; i < shards.Length; i++)
            {
                var shard = Box("BarrelShard" + i, barrel.transform, new Vector3(i - 1, 0, 0) * 0.3f, new Vector3(0.2f, 0.2f, 0.2f));
                var body = B.Add<Rigidbody>(shard);
                body.isKinematic = true;
                shards[i] = B.Add<ShardsBase>(shard, "_rb", body, "_meshRenderer", B.Add<MeshRenderer>(shard, "enabled", false));
            }
            var intact = B.Go("BarrelBody", barrel.transform);
            var destruction = B.Add<DestructionBase>(barrel, "_base", new[] { B.Add<ShardsBase>(intact, "_meshRenderer", B.Add<MeshRenderer>(intact)) }, "_shards", shards,
                "_addForce", true, "_force", 4f, "_radius", 3f, "_centerOffset", new Vector3(0, -1, 0), "_particleSystem", new[] { Particles("BarrelFire", barrel.transform) }, "OnDestruction", new UnityEngine.Events.UnityEvent());
            destruction.OnDestruction.AddListener(() => barrel.GetComponent<BoxCollider>().enabled = false);

            // a table with bottles, a lamp and a pile of boxes, under the shots: the weapon's 1 m destruction ray breaks them
            Box("Table", null, new Vector3(7.5f, 0.45f, -11.2f), new Vector3(2.4f, 0.9f, 1), Layers.Obstacle);
            var bottles = B.Go("Bottles", null, new Vector3(6.7f, 0, -11.2f));
            var whole = Box("BottlesWhole", bottles.transform, new Vector3(0, 1.1f, 0), new Vector3(0.5f, 0.4f, 0.6f), Layers.Obstacle);
            var broken = B.Go("BottlesBroken", bottles.transform, new Vector3(0, 0.95f, 0));
            broken.SetActive(false);
            B.Add<DestructionObjectBase>(bottles, "_orginalObject", whole, "_shatterObject", broken, "_effect", EffectPoolManager.EffectPool.Objects.DestroyGlassBottleA);

            var lamp = B.Go("TableLamp", null, new Vector3(7.5f, 0, -11.2f));
            var lampBody = Box("LampBody", lamp.transform, new Vector3(0, 1.1f, 0), new Vector3(0.3f, 0.4f, 0.6f), Layers.Obstacle);
            var lampLight = B.Go("LampLight", lamp.transform, new Vector3(0, 1.4f, 0));
            B.Add<Light>(lampLight);
            B.Add<DestructionObjectTurnOff>(lamp, "_orginalObject", lampLight, "_ParticleSystem", Particles("LampSparks", lamp.transform),
                "_material", new Material((Shader)null) { name = "LampBroken" }, "_render", B.Add<MeshRenderer>(lampBody));

            var boxes = Box("BoxPile", null, new Vector3(8.3f, 1.1f, -11.2f), new Vector3(0.4f, 0.4f, 0.6f), Layers.Obstacle);
            var stacked = B.Go("BoxesStacked", boxes.transform);
            var fallen = B.Go("BoxesFallen", boxes.transform);
            fallen.SetActive(false);
            B.Add<DynamicDestruction>(boxes, "CompleteParts", new[] { stacked }, "DynamicParts", new[] { fallen },
                "ObjectFx", EffectPoolManager.EffectPool.Objects.DestroyPaperBoxA);
            // a plant whose leaves fly when a shot passes through it
            var plant = Box("Plant", null, new Vector3(-6, 0.6f, -11), new Vector3(0.8f, 1.2f, 0.8f), Layers.Obstacle);
            B.Add<DestructionImpact>(plant, "_particleSystem", Particles("Leaves", plant.transform));

            // a chair behind the middle room's enemy: a body thrown into it (a HitBox faster than 1 m/s) breaks it
            B.Add<Destruction>(Box("Chair", null, new Vector3(2, 0.5f, 12.8f), new Vector3(0.8f, 1, 0.8f), Layers.Obstacle, true),
                "remains", LevelPrefabs.Prefab(B.Go("ChairRemains")));
        }

        // Two windows side by side in the east wall, each of a left, middle and right pane above its sill (BottomSide);
        // breaking a side pane breaks the neighbour's touching one, and a window's crack spreads to its neighbour.
        static void Windows()
        {
            WindowShatterSystemBase previous = null;
            var glass = new Material((Shader)null) { name = "GlassShattered" };
            foreach (var z in new[] { -11f, -8f })
            {
                // the panes' top (2.2) stands above the front room's 2 m volume, so a mouse ray from the camera reaches them
                var window = B.Go(z < -10 ? "WindowA" : "WindowB", null, new Vector3(13.4f, 1.7f, z));
                window.transform.rotation = Quaternion.Euler(0, 90, 0);
                var shatter = B.Add<WindowShatterSystemBase>(window, "ShatterMaterial", glass, "effect", EffectPoolManager.EffectPool.Objects.DestroyWindowsGlass);
                var renderers = new MeshRenderer[3];
                string[] sides = { "LeftSide", "MiddleSide", "RightSide" };
                var alignments = new[] { WindowShatterSingleBase.Alignenment.Left, WindowShatterSingleBase.Alignenment.Middle, WindowShatterSingleBase.Alignenment.Right };
                for (int i = 0; i < 3; i++)
                {
                    var pane = Box(window.name + sides[i], window.transform, new Vector3(i - 1, 0, 0), new Vector3(1, 1, 0.1f), Layers.Obstacle);
                    pane.tag = "ShatterGlass";
                    renderers[i] = B.Add<MeshRenderer>(pane);
                    B.Add<WindowShatterSingleBase>(pane, "WindowShatterSystem", shatter, "_Alignenment", alignments[i]);
                    B.Set(shatter, sides[i], pane.transform);
                }
                B.Set(shatter, "BottomSide", Box(window.name + "BottomSide", window.transform, new Vector3(0, -1, 0), new Vector3(3, 1, 0.1f), Layers.Obstacle).transform);
                shatter.MeshRenderer = renderers;
                // from inside, facing east, the left (north) neighbour is the next window
                if (previous != null) { previous.LeftNeighbourWindow = shatter; shatter.RightNeighbourWindow = previous; }
                previous = shatter;
            }
        }

        static void Effects()
        {
            B.Add<FanControl>(B.Go("CeilingFan", null, new Vector3(0, 2.9f, -10)), "UseYAxis", true, "speed", 2f);
            B.Add<RotateObject>(B.Go("RotatingSign", null, new Vector3(-3, 2.5f, -12.5f)), "_speed", 45f);
            var neon = B.Go("NeonLight", null, new Vector3(-9, 2.8f, -12));
            B.Add<Light>(neon);
            B.Add<LightPulse>(neon, "minValue", 0.5f, "maxValue", 2f, "pulseTime", 1f);
            // the sun: held mouse button 0 turns it with the mouse
            var sun = B.Go("Sun", null, new Vector3(0, 30, 0));
            sun.transform.rotation = Quaternion.Euler(50, -30, 0);
            B.Add<Light>(sun);
            // SunMover is internal to the game's assembly, as Unity loads it by its type
            B.Set(sun.AddComponent(typeof(FPSCap).Assembly.GetType("SunMover")), "sunLight", sun.transform);
            B.Add<FPSCap>(B.Go("FPSCap"), "TargetFPS", 60);
            // the play-mode tool: Fire1 (mouse button 0) breaks the destructible or window pane under the mouse
            B.Add<DebugMousePointDestroyer>(B.Go("DebugMousePointDestroyer"));
        }

        // For `state`: the doors shot down in this level and the doors standing open, when there are any.
        public static string State()
        {
            int shot = GlobalGameStatistics.Instance != null ? GlobalGameStatistics.Instance.Stats.DoorsShoot : 0;
            var open = new System.Collections.Generic.List<string>();
            foreach (var d in Object.FindObjectsOfType<DoorOpenSwing>()) if (d.IsOpen) open.Add(d.name);
            foreach (var d in Object.FindObjectsOfType<DoorOpenSlide>()) if ((bool)B.Get(d, "isOpen")) open.Add(d.name);
            foreach (var d in Object.FindObjectsOfType<DoorOpenerEnemy>()) if (d.GetComponent<DoorBehavior>().IsOpen) open.Add(d.name);
            return (shot > 0 ? ", doors destroyed " + shot : "") + (open.Count > 0 ? ", open doors [" + string.Join(", ", open) + "]" : "");
        }

        // A cutscene's camera rig: nine fixed cameras and an animated one, switched with Q / E and Space; its grayscale
        // look on the main camera's post stack, and the gamma volume that the brightness setting weighs.
        public static void Cutscene()
        {
            var rig = B.Go("CameraRig");
            var control = B.Add<CameraSwitchControl>(rig);
            for (int i = 1; i <= 10; i++)
                B.Set(control, i < 10 ? "Camera" + i : "CameraAnimated", B.Add<Camera>(B.Go(i < 10 ? "Camera" + i : "CameraAnimated", rig.transform)).gameObject);
            B.Add<PostProcessLayer>(GameObject.Find("Main Camera"));
            var grayscale = B.Add<PostProcessVolume>(B.Go("GrayscaleVolume"));
            grayscale.sharedProfile = ScriptableObject.CreateInstance<PostProcessProfile>();
            grayscale.sharedProfile.AddSettings<Grayscale>().blend.value = 1f;
            B.Add<CutsceneGammeAdjust>(B.Go("CutsceneGamma"), "GammaPostProcessVolume", B.Add<PostProcessVolume>(B.Go("GammaVolume")));
        }
    }
}
