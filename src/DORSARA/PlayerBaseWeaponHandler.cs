using UnityEngine;

namespace DORSARA
{
	/// <summary>
	/// Holds the player's weapon: takes the one handed over by OnChangedWeapon, fires it at the
	/// crosshair and reloads it.
	/// </summary>
	[RequireComponent(typeof(PlayerBase))]
	public class PlayerBaseWeaponHandler : MonoBehaviour
	{
		[SerializeField]
		private Transform _weaponAttachRoot;

		private PlayerBase _playerBase;
		private Animator _animator;
		private float _nextFire;

		private void Awake()
		{
			_playerBase = GetComponent<PlayerBase>();
			_animator = GetComponent<Animator>();
		}

		private void OnEnable()
		{
			_playerBase.Events.OnChangedWeapon += OnChangedWeapon;
			_playerBase.Events.OnFirePressed += OnFirePressed;
			_playerBase.Events.OnReloadPressed += OnReloadPressed;
		}

		private void OnDisable()
		{
			_playerBase.Events.OnChangedWeapon -= OnChangedWeapon;
			_playerBase.Events.OnFirePressed -= OnFirePressed;
			_playerBase.Events.OnReloadPressed -= OnReloadPressed;
		}

		/// <summary>
		/// The weapon in hand is dropped first, so a pickup swaps weapons.
		/// </summary>
		private void OnChangedWeapon(WeaponBase weapon)
		{
			DropAllWeapons();

			var data = GlobalGameStatistics.Instance._playerData;
			var upgrades = data.WeaponUpgradeStatusPistol;
			if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Shotgun)
			{
				upgrades = data.WeaponUpgradeStatusShotGun;
			}
			else if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.SMG)
			{
				upgrades = data.WeaponUpgradeStatusSMG;
			}
			else if (weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Rifle)
			{
				upgrades = data.WeaponUpgradeStatusRifle;
			}
			weapon.PickupSimple(_weaponAttachRoot, upgrades);

			_playerBase.WeaponMain = weapon;
			_playerBase.AutoFire = weapon.IsAutomatic;
			GlobalGameStatistics.Instance.Stats.WeaponUsed++;
			_playerBase.Events.EventOnAmmoUpdate(weapon.Ammo, weapon.Clip);
		}

		private bool CanUseWeapon()
		{
			return _playerBase.WeaponMain != null &&
			       (_playerBase.PlayerState == PlayerBase.State.Alive || _playerBase.PlayerState == PlayerBase.State.Action);
		}

		/// <summary>
		/// Shoots along the same flat ray that PlayerBaseHUD tests for a kill shot. An empty clip
		/// gives the empty sound and OnWeaponIsEmpty instead, and a punch in front of the player.
		/// </summary>
		private void OnFirePressed()
		{
			if (!CanUseWeapon() || _playerBase.IsReloading || Time.time < _nextFire)
				return;

			var weapon = _playerBase.WeaponMain;
			if (weapon.Clip <= 0)
			{
				weapon.Empty();
				_playerBase.Events.EventOnWeaponIsEmpty();
				var closeCombat = GetComponent<PlayerBaseCloseCombat>();
				closeCombat.MeeleAttack(transform.position + transform.forward, closeCombat.Range);
				return;
			}

			_nextFire = Time.time + weapon.FireRate(true);
			weapon.Fire(_playerBase.CrosshairPosition.OnlyXZHeight(), transform.position.OnlyXZHeight());

			GlobalGameStatistics.Instance.Stats.BulletsFired++;
			_playerBase.Events.EventOnWeaponIsFired();
			_playerBase.Events.EventOnAmmoUpdate(weapon.Ammo, weapon.Clip);
		}

		/// <summary>
		/// The rounds move at once; the reload lasts until PlayerBaseReloadBehavior leaves the
		/// reload state.
		/// </summary>
		private void OnReloadPressed()
		{
			if (!CanUseWeapon() || _playerBase.IsReloading || !_playerBase.WeaponMain.Reload())
				return;

			_playerBase.IsReloading = true;
			GlobalGameStatistics.Instance.Stats.TimesReloadedWeapon++;
			_animator.SetTrigger(_playerBase.WeaponMain.AnimReloadString);
			_playerBase.Events.EventOnAmmoUpdate(_playerBase.WeaponMain.Ammo, _playerBase.WeaponMain.Clip);
		}

		public void DropAllWeapons()
		{
			if (_playerBase.WeaponMain == null)
				return;

			_playerBase.WeaponMain.Drop();
			GlobalGameStatistics.Instance.Stats.TimesWeaponDroped++;
			_playerBase.WeaponMain = null;
		}
	}
}
