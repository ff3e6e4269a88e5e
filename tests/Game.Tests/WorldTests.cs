using DORSARA;
using Example;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The level's world (example/World.cs): its doors, breakable props and the cutscene's camera switch.
    public class WorldTests : GameTest
    {
        // The player stands at a point and walks south for a second.
        static void WalkSouthFrom(Vector3 from)
        {
            Player.transform.position = from;
            Input.SetAxis("MoveY", -1f);
            // Sixty frames make the one second of walking.
            Engine.Run(60);
            // Releasing the axis keeps the player from walking on through the frames the caller
            // runs next.
            Input.SetAxis("MoveY", 0f);
        }

        [Fact]
        public void ShootingTheDoorDestroysItAndCountsIt()
        {
            StartLevel();
            FireAt(new Vector3(-13, 0, -8));
            Engine.Run(2);
            Assert.Equal(1, Stats.Stats.DoorsShoot);
            Assert.Equal(1, Stats.Stats.BulletsFired);
            Assert.Null(GameObject.Find("DoorLeaf"));
            // The blocker stays in the scene, so Find still returns it; only its collider is
            // switched off.
            Assert.False(GameObject.Find("DoorRayBlocker").GetComponent<BoxCollider>().enabled);
        }

        [Fact]
        public void WalkingThroughTheSwingingDoorOpensItAwayFromThePlayer()
        {
            StartLevel();
            var door = Object.FindObjectOfType<DoorOpenSwing>();
            Assert.False(door.IsOpen);
            WalkSouthFrom(new Vector3(World.SouthOpenings[2], 0, -11));
            Assert.True(door.IsOpen);
            // Coming from z -11 and walking south opens the door to the inside, away from the
            // player.
            Assert.True(door.animator.GetBool("OpenInside"));
            Assert.False(door.animator.GetBool("OpenOutside"));
        }

        [Fact]
        public void TheSlidingDoorStaysOpenForAPlayerBackInsideBeforeItsCloseTimeEnds()
        {
            StartLevel();
            var door = Object.FindObjectOfType<DoorOpenSlide>();
            var inside = new Vector3(World.SouthOpenings[1], 0, -13);
            Player.transform.position = inside;
            Engine.Run(2);
            Player.transform.position = inside + new Vector3(0, 0, 4);
            Engine.Run(60);                      // out for a second: the 5 s close timer runs
            Player.transform.position = inside;
            // 60 + 360 frames put the player back in for 7 s in all, past the 5 s timer started on
            // leaving.
            Engine.Run(360);                     // back in past its end
            // The door's "isOpen" field is read by name.
            Assert.True((bool)B.Get(door, "isOpen"));
        }

        [Fact]
        public void AnEnemyComingThroughPushesItsDoorOpenAndTheDoorsPollHearsIt()
        {
            StartLevel();
            var door = Object.FindObjectOfType<DoorOpenerEnemy>();
            // The enemy stands 1.2 units north of the door, on the +z side.
            GameObject.Find("Enemy1").transform.position = door.transform.position + new Vector3(0, 0, 1.2f);
            Engine.Run(120);
            Assert.True(door.isOpen);
            Assert.True(door.GetComponent<DoorBehavior>().IsOpen);
            // The public IsOpen and the "_isOpen" field must agree once the poll has picked up the
            // enemy's push.
            Assert.True((bool)B.Get(door.GetComponent<DoorBehavior>(), "_isOpen"));
        }

        [Fact]
        public void ABrokenCrateLetsThePlayerThrough()
        {
            StartLevel();
            var at = new Vector3(World.SouthOpenings[3], 0, -11);
            WalkSouthFrom(at);
            // Before the crate breaks, the player must stop short of z -13.5.
            Assert.True(Player.transform.position.z > -13.5f, "blocked by the crate at " + Player.transform.position);
            // The shot runs down the same column as the walk, into the crate at z -14.
            FireAt(new Vector3(at.x, 0, -14));
            Engine.Run(5);
            Assert.Null(GameObject.Find("Crate"));
            WalkSouthFrom(Player.transform.position);
            // With the crate gone, the same walk gets past z -14.5.
            Assert.True(Player.transform.position.z < -14.5f, "through at " + Player.transform.position);
        }

        [Fact]
        public void AShotOverTheTableBreaksItsPropsAndTheWindowPaneBehind()
        {
            StartLevel();
            Player.transform.position = new Vector3(0.5f, 0, -11);
            var target = new Vector3(13.4f, 0, -11);
            // the player turns to the crosshair first: the destruction ray runs along the weapon's forward
            B.Set(Player.GetComponent<PlayerBaseCrosshair>(), "crosshairVector", target);
            // These 80 frames give the player time to turn to the crosshair before firing.
            Engine.Run(80);
            var pool = EffectPoolManager.Instance;
            FireAt(target);
            Engine.Run(10); // the effect pool plays one queued effect a frame
            Assert.Null(GameObject.Find("BottlesWhole"));
            Assert.NotNull(GameObject.Find("BottlesBroken"));
            Assert.Null(GameObject.Find("LampLight"));
            Assert.NotNull(GameObject.Find("BoxesFallen"));
            Assert.Null(GameObject.Find("WindowAMiddleSide"));
            Assert.Equal("GlassShattered", GameObject.Find("WindowALeftSide").GetComponent<MeshRenderer>().material.name);
            Assert.True(pool.GlassBottleExplode.isPlaying);
            // The bottle effect plays where the bottles stood, not at the target the shot was
            // aimed at.
            Assert.Equal(new Vector3(6.7f, 1.1f, -11.2f), pool.GlassBottleExplode.transform.position);
        }

        [Fact]
        public void ShootingTheBarrelThrowsItsShards()
        {
            StartLevel();
            Player.transform.position = new Vector3(-2, 0, -11);
            FireAt(new Vector3(-11, 0, -11));
            Engine.Run(10);
            var shard = GameObject.Find("BarrelShard0");
            Assert.False(shard.GetComponent<Rigidbody>().isKinematic);
            Assert.True(shard.transform.position.y > 1f, "the shard flies up from (-11.3, 1, -11): " + shard.transform.position);
            Assert.Null(GameObject.Find("BarrelBody"));
        }

        [Fact]
        public void ShootingLevel05sDoorKillsTheEnemyBehindIt()
        {
            // Level index 4 is Level05.
            StartLevel(4);
            FireAt(new Vector3(-9.9f, 0, 5));
            Engine.Run(2);
            Assert.Equal(1, Stats.Stats.DoorsShoot);
            Assert.False(Enemy("Enemy4").isAlive);
            Assert.Equal(1, Stats.Stats.EnemiesKilled);
            // A bullet that goes through the door and kills the enemy counts as a hit, not a miss.
            Assert.Equal(0, Stats.Stats.BulletsMissed);
        }

        [Fact]
        public void ABodyThrownByTheDeathPushBreaksTheChair()
        {
            StartLevel();
            StepIntoView(2);
            Engine.Run(2); // the view frames the player there: the enemy is in it
            FireAt(Enemy("Enemy3").transform.position);
            Engine.Run(60);
            Assert.Null(GameObject.Find("Chair"));
            Assert.NotNull(GameObject.Find("ChairRemains(Clone)"));
        }

        [Fact]
        public void AChairOfHealthTwoTakesTwoBodiesToBreak()
        {
            StartLevel();
            var chair = Object.FindObjectOfType<Destruction>();
            // At health 2, one body only takes the chair down to 1.
            chair.health = 2;
            StepIntoView(2);
            Engine.Run(2);
            FireAt(Enemy("Enemy3").transform.position);
            Engine.Run(60);
            Assert.NotNull(GameObject.Find("Chair"));
            Assert.Equal(1, chair.health);
            var hips = GameObject.Find("Hips").GetComponent<Rigidbody>();
            // The hips start 1.5 units south of the chair and are sent north at 3 units a second,
            // into it.
            hips.transform.position = chair.transform.position + new Vector3(0, 0, -1.5f);
            hips.velocity = new Vector3(0, 0, 3);  // the body thrown at it again
            Engine.Run(60);
            Assert.Null(GameObject.Find("Chair"));
            Assert.NotNull(GameObject.Find("ChairRemains(Clone)"));
        }

        [Fact]
        public void AfterLevel5sBarTalkTheCharactersWalkIntoTheDoorEndsTheCutscene()
        {
            Scenes.RegisterAll();
            Scenes.StartAt("BarConversations");
            // The level is set before the scene loads.
            Stats.CurrentLevel = 4;
            SceneManager.LoadScene("BarConversations");
            Engine.Run(2);
            var door = GameObject.Find("BarDoor");
            // Stopping the conversation ends the bar talk, so the characters start walking.
            DialogueManager.StopConversation();
            int frames = 0;
            while (frames < 300 && !door.GetComponent<AudioSource>().isPlaying) { Engine.Step(); frames++; }
            // More than 10 frames shows the sound comes from the walk into the trigger, not from
            // the scene's start.
            Assert.True(frames > 10 && frames < 300, "the door's sound (the character in its trigger) after " + frames + " frames");
            // These 125 frames let the cutscene end and the main menu load.
            Engine.Run(125);
            Assert.Equal(Scenes.MainMenu, Scene);
        }

        [Fact]
        public void TheCameraUpKeySwitchesTheCutsceneToTheNextCamera()
        {
            Scenes.RegisterAll();
            Scenes.StartAt("Cutscene02");
            Engine.Run(2);
            var rig = Object.FindObjectOfType<CameraSwitchControl>();
            Assert.True(rig.Camera1.activeSelf);
            Assert.False(rig.Camera2.activeSelf);
            UnityEngine.Input.Hold(KeyCode.E, true);
            Engine.Run(2);
            UnityEngine.Input.Hold(KeyCode.E, false);
            Engine.Run(1);
            // Cameras count from 1, so one press from Camera1 gives 2.
            Assert.Equal(2, rig.CurrentCamera);
            Assert.False(rig.Camera1.activeSelf);
            Assert.True(rig.Camera2.activeSelf);
        }
    }
}
