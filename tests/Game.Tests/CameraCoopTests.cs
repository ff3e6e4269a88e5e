using System.Linq;
using DORSARA;
using Example;
using Rewired;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The camera that follows the player (the Cinemachine brain, the enemies' renderers in its view, their
    // off-screen arrows) and the two-player level.
    public class CameraCoopTests : GameTest
    {
        [Fact]
        public void TheCameraFollowsThePlayerAndAnEnemyInItsViewBecomesVisibleAndLosesItsArrow()
        {
            var player = StartLevel();
            var enemy = Enemy("Enemy1");
            var arrow = enemy.GetComponent<EnemyOffScreenIndicator>()._exitLocationUI._CanvasGroupLocation;
            // from the start the camera sees the enemy's wide box but not the enemy: the arrow points at it
            Assert.False(enemy.isVisible);
            Assert.True(enemy.isVisibleBig);
            Assert.Equal(1f, arrow.alpha);

            player.transform.position = LevelScenes.Doorways[0];
            Engine.Run(3);
            var framed = Vector3.Lerp(player.transform.position, player.CrossHairPositionTarget, 0.5f) + new Vector3(0, 20, 0);
            Assert.True(Vector3.Distance(framed, Camera.main.transform.position) < 0.01f, "camera at " + Camera.main.transform.position);
            Assert.True(enemy.isVisible);
            Assert.Equal(0f, arrow.alpha);

            player.transform.position = LevelScenes.PlayerStart;
            Engine.Run(3);
            Assert.False(enemy.isVisible);
        }

        [Fact]
        public void TheSecondPlayerSpawnsMovesWithPlayerOnesInputAndTheEnemiesAimAtTheNearerPlayer()
        {
            LevelScenes.Register();
            Scenes.StartAt(CameraCoop.Scene);
            Stats._playerData.DEBUG_Godmode = true;
            Engine.Run(2);
            var second = Object.FindObjectsOfType<PlayerBase>().Single(p => p.PlayerId == 1);
            Assert.Equal(PlayerBase.State.Alive, second.PlayerState);
            Assert.Equal("Shotgun", second.WeaponMain.WeaponItemData.ItemName);

            ReInput.players.GetPlayer(1).SetAxis("MoveX", -1);
            Engine.Run(30);
            ReInput.players.GetPlayer(1).SetAxis("MoveX", 0);
            Assert.True(second.transform.position.x < CameraCoop.SecondStart.x);
            Assert.Equal(LevelScenes.PlayerStart, Player.transform.position);

            // in front of the west doorway the second player is the nearer one: the enemy behind it sees and attacks it
            var enemy = Enemy("Enemy1");
            second.transform.position = LevelScenes.Doorways[0] + new Vector3(0, 0, -3);
            Engine.Run(120);
            Assert.Equal(BasicContextProvider.State.Attack, enemy.EnemyState);
        }
    }
}
