using System.Linq;
using DORSARA;
using Example;
using Rewired;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // What the player sees (the enemies' off-screen arrows, the shake of a shot, the kill cam) and the two-player level.
    public class CameraCoopTests : GameTest
    {
        [Fact]
        public void AnEnemyOffScreenHasAnArrowAtTheScreensEdgeUntilThePlayerWalksUpToIt()
        {
            var player = StartLevel();
            var arrow = Enemy("Enemy1").GetComponent<EnemyOffScreenIndicator>()._exitLocationUI;
            // the enemy's wide box is in view, the enemy north of the screen: the arrow sits on the top edge
            Assert.Equal(1f, arrow._CanvasGroupLocation.alpha);
            Assert.Equal(Screen.height, arrow.arrow.transform.position.y, 2);

            player.transform.position = LevelScenes.Doorways[0];
            Engine.Run(3);
            Assert.Equal(0f, arrow._CanvasGroupLocation.alpha);
        }

        [Fact]
        public void AShotShakesTheViewAndItSettles()
        {
            PlayerPrefs.SetInt("MouseMode", 2); // the hardware mouse: the view rests without noise
            StartLevel();
            var rest = Camera.main.transform.position;
            FireAt(Player.transform.position + new Vector3(0, 0, -5));
            Engine.Run(3);
            Assert.True(Vector3.Distance(rest, Camera.main.transform.position) > 0.01f, "camera at " + Camera.main.transform.position);
            Engine.Run(30);
            Assert.True(Vector3.Distance(rest, Camera.main.transform.position) < 0.001f, "camera at " + Camera.main.transform.position);
        }

        [Fact]
        public void OnceTheLastEnemyDiesTheKillCamLooksDownOnIt()
        {
            StartLevel();
            foreach (var name in new[] { "Enemy1", "Enemy2", "Enemy3" }) Enemy(name).Kill();
            Engine.Run(2);
            var last = Enemy("Enemy3").transform.position;
            Assert.Equal(new Vector3(last.x, 20, last.z), Camera.main.transform.position);
        }

        [Fact]
        public void TheSecondPlayerSpawnsBothPlayersMoveAndTheEnemiesAimAtTheNearerPlayer()
        {
            // as a new process starts: no weapon select or weapon before
            GameManager.Instance.SelectWeaponOnLevelLoad = false;
            GameManager.Instance.LastSelectedWeapon = null;
            LevelScenes.Register();
            Scenes.StartAt(CameraCoop.Scene);
            Stats._playerData.DEBUG_Godmode = true;
            Engine.Run(2);
            var second = Object.FindObjectsOfType<PlayerBase>().Single(p => p.PlayerId == 1);
            Assert.Equal(PlayerBase.State.Alive, second.PlayerState);
            Assert.Equal("Shotgun", second.WeaponMain.WeaponItemData.ItemName);

            // each moves with its own input
            ReInput.players.GetPlayer(1).SetAxis("MoveX", -1);
            Engine.Run(30);
            ReInput.players.GetPlayer(1).SetAxis("MoveX", 0);
            Assert.True(second.transform.position.x < CameraCoop.SecondStart.x);
            Assert.Equal(LevelScenes.PlayerStart, Player.transform.position);
            Input.SetAxis("MoveX", 1);
            Engine.Run(30);
            Input.SetAxis("MoveX", 0);
            Assert.True(Player.transform.position.x > LevelScenes.PlayerStart.x);

            // in front of the west doorway the second player is the nearer one: the enemy behind it sees and attacks it
            var enemy = Enemy("Enemy1");
            second.transform.position = LevelScenes.Doorways[0] + new Vector3(0, 0, -3);
            Engine.Run(120);
            Assert.Equal(BasicContextProvider.State.Attack, enemy.EnemyState);
        }
    }
}
