/*
 * Abstract base for weapons held by the player or by enemies, keeping ammo, clip and fire state,
 * muzzle flash, shell and sound effects, and the switch between loose physics object and held
 * item. Awake marks the weapon enemy-owned when a BasicContextProvider sits in a parent. Start
 * builds a per-instance projectile pool keyed by the instance ID, which SpawnProjectile later
 * draws from. Fire and FireEnemy do the shared muzzle work and leave ray casting and hit handling
 * to subclasses. PickupSimple and Drop go through OnPickupNew and OnDropNew, which toggle the
 * rigidbodies and the ground prompt.
 */
using System; using System.Collections.Generic; using Rewired; using RootMotion.FinalIK; using UnityEngine; using Resources = UnityEngine.Resources; using Object = UnityEngine.Object; namespace DORSARA {
[RequireComponent(typeof (Animator))]
[RequireComponent(typeof (Rigidbody))]
public abstract class WeaponBase : MonoBehaviour
{
    /// <summary>
    /// Filled in Reset in the editor, or in Awake when still null. Fire sets a trigger on it named
    /// by the weapon data.
    /// </summary>
    protected Animator _animator;
    protected bool _isPickedUp;
    protected bool _isReloading;
    protected FullBodyBipedIK _ik;
    /// <summary>
    /// Instance ID set in Start and appended to the pool name, so each weapon gets its own
    /// projectile pool.
    /// </summary>
    protected int _uID;
    protected Vector2 _startHitRay;
    /// <summary>
    /// Origin passed to the last Fire call, kept so subclasses cast their ray from the same point.
    /// </summary>
    protected Vector3 _from;

    /// <summary>
    /// Layers tested by the pistol's hit ray. layerMaskDestruction is a separate mask for the pass
    /// that breaks props.
    /// </summary>
    public LayerMask layerMask;
    public LayerMask layerMaskDestruction;

    /// <summary>
    /// Source of animation names, sounds, fire rates and clip sizes. The properties below read it
    /// without a null check, so it has to be assigned.
    /// </summary>
    [HeaderAttribute("Weapon Data")]
    [SerializeField] private WeaponItemData _weaponData;
    
    /*############################################################*/
    /*#################### Weapon Properties #####################*/
    /*############################################################*/

    /**************************************/
    /************** PROPERTIES ************/
    [Header("Properties")] 
    [SerializeField] protected bool _automatic;
    [SerializeField] protected bool _dual;
    [SerializeField] protected bool _twoHanded;
    /// <summary>
    /// Both fire rate fields are overwritten in Start from the weapon data, so Inspector values
    /// here don't last past Start.
    /// </summary>
    [SerializeField] protected float _fireRate;
    [SerializeField] protected float _fireRateUpdate;
    /// <summary>
    /// _ammo is the reserve and _clip the rounds loaded. Reload moves rounds from _ammo into _clip,
    /// up to _clipSize.
    /// </summary>
    [SerializeField] protected int _ammo;
    [SerializeField] protected int _clip;
    [SerializeField] protected int _clipSize;
    [SerializeField] protected int _damage;
    [SerializeField] protected float _force;
    [SerializeField] protected bool _isRightHand = true;

    /// <summary>
    /// When set, each reload that succeeds spawns _clipPrefab and spins it with a fixed torque.
    /// </summary>
    [SerializeField] private bool _ejectClip;
    [SerializeField] private float _recoil;

    [SerializeField] protected Rigidbody _clipPrefab;
    /// <summary>
    /// Makes Reload refill the clip without taking rounds from _ammo. WeaponPistol sets it on
    /// pickup.
    /// </summary>
    [SerializeField] protected bool hasUnlimitedAmmo;

    /**************************************/
    /************** EFFECTS ***************/
    [HeaderAttribute("Effects")]
    public EffectPoolManager.EffectPool.MuzzleFlashes _EffectTypeMuzzleFlash;

    public EffectPoolManager.EffectPool.Impacts _EffectTypeImpactWall;
    public Transform _muzzleflashTransform;
    public Transform _bulletTransform;
    public ParticleSystem _particleEmitterShell;

    public Transform[] FX_MuzzleFlash;
    public Transform[] FX_BulletImpacts;
    public Transform[] FX_BulletImpactsWall;
    public Transform[] FX_BulletImpactsBlood;
    public Transform[] FX_BulletImpactsMeshPaper;
    public Transform[] BulletProjectile;

    /***********************************/
    /************* LIGHTS **************/
    [SerializeField,HeaderAttribute("Lights")] protected Light _muzzleLight;


    /***********************************/
    /************** SOUNDS *************/
    [HeaderAttribute("Sounds")]
    [SerializeField] protected string _sfxFire;
    [SerializeField] protected string _sfxImpact;
    [SerializeField] protected string _sfxImpactBlood;
    [SerializeField] protected string _sfxReload;
    [SerializeField] protected string _sfxEmpty;

    /**************************************/
    /************** Physics ***************/
    [HeaderAttribute("RigidBodies")]
    [SerializeField] private Rigidbody[] _rigidBodies;
    [SerializeField] private Collider[] _colliders;

    /**************************************/
    /**************** RAY *****************/
    [SerializeField] protected ParticleWeaponProjectile _particleWeaponProjectile;
    public ParticleSystem _ParticleSystem;

    /**************************************/
    /**************** START ***************/
    [SerializeField] private Transform _leftHandTarget;

    private float _nextFire; //Firerate check

    public WeaponPickupUIBase WeaponPickupUi;

    #region -> Properties

    /// <summary>
    /// Set by PickupSimple from the upgrade state the caller passes in.
    /// </summary>
    private WeaponUpgradeStatus _weaponUpgradeStatus;

    /// <summary>
    /// Lets subclasses run first-pickup setup once. WeaponPistol sets it after its ammo setup.
    /// </summary>
    protected bool HasBeenPickedUp;
    #endregion

    #region -> Methods

    public void OnDrawGizmos()
    {
    }
    #endregion

    public Transform LeftHandTarget
    {
        get { return _leftHandTarget; }
    }

    public WeaponItemData WeaponItemData
    {
        get { return _weaponData; }
    }

    public float RecoilPower
    {
        get { return _recoil; }
    }

    public bool IsAutomatic
    {
        get { return _automatic; }
    }

    public Vector2 StartHitRay
    {
        get { return _startHitRay; }
    }

    public int UID
    {
        get { return _uID; }
    }

    /// <summary>
    /// Set in Awake for weapons under a BasicContextProvider. FireEnemy does nothing unless it is
    /// true, and Reload and OnDropNew branch on it.
    /// </summary>
    public bool IsEnemyOwned { get; set; }

    public bool IsPickedUp
    {
        get { return _isPickedUp; }
        set { _isPickedUp = value; }
    }

    public int Clip
    {
        get { return _clip; }
        set { _clip = value; }
    }

    public int ClipSize
    {
        get { return _clipSize; }
    }

    public int Ammo
    {
        get { return _ammo; }
        set { _ammo = value; }
    }

    public float FireRate(bool update)
    {
        return _weaponData.FireRateUpgraded;
    }

    public bool IsReloading
    {
        get { return _isReloading; }
        set { _isReloading = value; }
    }

    public string AnimFireString
    {
        get { return _weaponData.AnimationFire; }
    }

    public string AnimReloadString
    {
        get { return _weaponData.AnimationReload; }
    }

    public string AnimPickupString
    {
        get { return _weaponData.AnimationPickup; }
    }

    public string AnimDropString
    {
        get { return _weaponData.AnimationDrop; }
    }

    public string AnimEquipString
    {
        get { return _weaponData.AnimationEquip; }
    }

    public bool Dual
    {
        get { return _dual; }
        set { _dual = value; }
    }

    /// <summary>
    /// 0 = Left Hand | 1 = Right Hand
    /// </summary>
    public bool IsRightHand
    {
        get { return _isRightHand; }
        set { _isRightHand = value; }
    }

    public bool IsTwoHanded
    {
        get { return _twoHanded; }
        set { _twoHanded = value; }
    }

    #region -> Weapon
    /// <summary>
    /// Passes the hit, with damage unchanged, to a DoorBehavior found on the hit object or one of
    /// its parents. Other hits are left to the caller.
    /// </summary>
    public virtual void CheckImpacts(RayWeapon bullethit, int damage)
    {
        if (bullethit.hitObject != null)
        {
            if (bullethit.hitObject.GetComponentInParent<DoorBehavior>() != null)
            {
                bullethit.hitObject.GetComponentInParent<DoorBehavior>().TakeDamage(damage, bullethit);
            }
        }
    }

    /// <summary>
    /// Shared firing step. It stores the origin, takes one round from the clip, flashes the muzzle
    /// light, emits one shell and a pooled muzzle flash, and fires the animation trigger. It casts
    /// no ray; overrides do that after calling this.
    /// </summary>
    public virtual void Fire(Vector3 target, Vector3 from)
    {
        _from = from;

        //AmmoCounter
        _clip--;

        // Update fades this at 10 units per second, so a flash of 2 lasts about 0.2 seconds.
        _muzzleLight.intensity = 2; //Flash
        _particleEmitterShell.Emit(1);

        _animator.SetTrigger(AnimFireString); //Animation

        //FLASH
        EffectPoolManager.Instance.EmittMuzzleFlash(_muzzleflashTransform.position, _muzzleflashTransform.rotation,
            _EffectTypeMuzzleFlash);
    }
    public void SpawnEffects(Transform[] effect, string name, Vector3 position, Quaternion rotation)
    {
    }

    public void SpawnEffects(Transform[] effect, string name, Vector3 position, Quaternion rotation, bool invertRotation)
    {
    }

    public void SpawnEffects(Transform[] effect, string name, Vector3 position, Quaternion rotation, float randomRotation)
    {
    }

    /// <summary>
    /// Takes a random prefab from BulletProjectile out of this weapon's own pool, named as in
    /// Start. It only works after Start has built that pool.
    /// </summary>
    public Transform SpawnProjectile(Vector3 from, Quaternion rotation)
    {
        return PathologicalGames.PoolManager.Pools["BulletProjectile" + _uID]
            .Spawn(BulletProjectile[UnityEngine.Random.Range(0, BulletProjectile.Length)], from, rotation);
    }

    /// <summary>
    /// Muzzle effects for AI use. Unlike Fire, it plays the fire sound itself and sets no animation
    /// trigger.
    /// </summary>
    public virtual void FireEnemy(Vector3 target)
    {
        if (!IsEnemyOwned) return;

        _muzzleLight.intensity = 2f; //Flash
        _particleEmitterShell.Emit(1);
        SoundManagerExtensionMethods.PlaySound(_sfxFire, transform.position);

        EffectPoolManager.Instance.EmittMuzzleFlash(_muzzleflashTransform.position, _muzzleflashTransform.rotation,
            _EffectTypeMuzzleFlash);
        _clip--;
    }

    public void Empty()
    {
        SoundManagerExtensionMethods.PlaySound(_weaponData.SoundEmpty, transform.position);
    }
    #endregion

    #region -> PickUpMethods

    /// <summary>
    /// Runs the pickup hook first, then snaps the weapon to attachRoot's position and rotation and
    /// parents it there so it follows the hand.
    /// </summary>
    public void PickupSimple(Transform attachRoot, WeaponUpgradeStatus upgrades)
    {
        OnPickupNew();

        _weaponUpgradeStatus = upgrades;

        this.transform.position = attachRoot.position;
        this.transform.rotation = attachRoot.rotation;
        this.transform.parent = attachRoot;
    }

    public virtual void Drop()
    {
        OnDropNew();
    }

    /// <summary>
    ///    Reload Code
    /// </summary>
    /// <returns></returns>
    public virtual bool Reload()
    {
        // Returns true when the clip was refilled. Enemy weapons refill for free and always
        // succeed. Player weapons with hasUnlimitedAmmo refill without using _ammo. All other
        // weapons take rounds from _ammo.
        if (IsEnemyOwned)
        {
            _clip = _clipSize;
            SoundManagerExtensionMethods.PlaySound(_sfxReload, transform.position);
        }
        else
        {
            if (hasUnlimitedAmmo) //Special Ammo Handler - Infinity
            {
                SoundManagerExtensionMethods.PlaySound(_sfxReload, transform.position);
                if (_ejectClip)
                {
                    Rigidbody ejectedClip;
                    ejectedClip = Instantiate(_clipPrefab, transform.position, transform.rotation);
                    ejectedClip.AddRelativeTorque(new Vector3(2.0f, 20.0f, 2.0f), ForceMode.Impulse);
                }

                _clip = _clipSize;
            }
            else //The Rest
            { 
                #region -- / / / Normal Weapon Ammo Handling / / /
                // A full clip or an empty reserve returns false before the reload sound and clip
                // eject.
                if (_clip == _clipSize) { return false;}
                if (_ammo == 0) //Empty Slot or 0 Ammo
                {
                    SoundManagerExtensionMethods.PlaySound(_weaponData.SoundEmpty, transform.position);
                    return false;
                }
                SoundManagerExtensionMethods.PlaySound(_sfxReload, transform.position);
                if (_ejectClip)
                {
                    Rigidbody ejectedClip;
                    ejectedClip = Instantiate(_clipPrefab, transform.position, transform.rotation);
                    ejectedClip.AddRelativeTorque(new Vector3(2.0f, 20.0f, 2.0f), ForceMode.Impulse);
                }


                // Moves only as many rounds as the clip lacks, or all that remain. Example: clip
                // size 12, clip 5 and ammo 20 give left 7, so ammo becomes 13 and clip 12. With
                // ammo 4, the else branch gives clip 9 and ammo 0.
                if (_ammo > _clipSize - _clip)
                {
                    var left = _clipSize - _clip;
                    _ammo -= left;
                    _clip += left;
                }
                else
                {
                    _clip += _ammo;
                    _ammo = 0;
                }
                #endregion
            }
        }
        return true;
    }
    #endregion

    #region -> Awake/Start

    //Awake is always called before any Start functions
    public virtual void Awake()
    {
        // An AI weapon is treated as already held, so pickup handling is skipped for it.
        if (GetComponentInParent<BasicContextProvider>())
        {
            IsEnemyOwned = true; //Check if AI 
            IsPickedUp = true;  //Skip Pickup
        }

        //Value Assignments
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
    }

    //Start is called before the first frame update
    public virtual void Start()
    {
        // Must come before CreateFXPool, whose pool name includes this ID.
        _uID = GetInstanceID();
        
        // Ten pooled instances per projectile prefab.
        CreateFXPool("BulletProjectile", BulletProjectile, 10);
        _particleWeaponProjectile = GetComponent<ParticleWeaponProjectile>();

        //Properties
        _fireRate = _weaponData.FireRate;
        _fireRateUpdate = _weaponData.FireRateUpgraded;
    }
    #endregion

    #region -> Resource Generating
    private void CreateFXPool(string name, Transform[] prefabs, int amount)
    {
        // The pool and its prefab entries share the name-plus-ID key that SpawnProjectile looks
        // up.
        Utilities.CreateSpawnPool(name + _uID); //POOL SYSTEM NAME + ID

        foreach (Transform prefab in prefabs)
        {
            Utilities.AddPrefabPool(name + _uID, prefab, amount);
        }
    }
    #endregion



    //Reset is called when the user hits the Reset button in the Inspector's context menu or when adding the component the first time
    //This function is only called in editor mode. Reset is most commonly used to give good default values in the Inspector.
    private void Reset()
    {
        _animator = GetComponent<Animator>();
    }

    //Update is called before rendering a frame
    public virtual void Update()
    {
        if (_muzzleLight == null) return;

        //Muzzle lights
        if (_muzzleLight.intensity > 0)
        {
            // Linear fade of the flash set by Fire and FireEnemy, scaled by frame time so its
            // length doesn't depend on frame rate.
            _muzzleLight.intensity = _muzzleLight.intensity - 10 * Time.deltaTime;
        }
    }
    #region -> Pickup FUnctions
    public virtual void OnPickupNew()
    {
        // Makes every listed rigidbody kinematic and collision-free so the held weapon ignores
        // physics, and hides the ground prompt. WeaponPickupUi must be assigned.
        IsPickedUp = true;
        WeaponPickupUi.Hide();

        //Initialize Rigidbody and Colliders
        #region -> OnPickup
        for (int i = 0; i < _rigidBodies.Length; i++)
        {
            _rigidBodies[i].isKinematic = true;
            _rigidBodies[i].detectCollisions = false;
        }

        for (int i = 0; i < _colliders.Length; i++)
        {
            //the Colliders of the Pickup physics
        }
        #endregion
    }
    
    public virtual void OnDropNew()
    {
        // Reverses OnPickupNew: it unparents the weapon, shows the ground prompt and hands the
        // rigidbodies back to physics. It needs at least one rigidbody, since the throw and the
        // spin go to the first.
        IsPickedUp = false;
        WeaponPickupUi.Show();

        this.transform.parent = null;

        //Enable Rigidbody and Colliders
        #region -> OnDrop
        for (int i = 0; i < _rigidBodies.Length; i++)
        {
            _rigidBodies[i].isKinematic = false;
            _rigidBodies[i].detectCollisions = true;
        }

        for (int i = 0; i < _colliders.Length; i++)
        {
            //the Colliders of the Pickup physics
        }

        if(IsEnemyOwned == false)
        {
            // Player drops get a forward impulse of 150 × 0.02 = 3, divided by the time scale so
            // slow motion doesn't weaken it; at time scale 0.5 the impulse is 6. Enemy drops only
            // spin.
            _rigidBodies[0].AddForce(this.transform.forward * 150f * 0.02f * (1f / Time.timeScale), ForceMode.Impulse);
        }

        _rigidBodies[0].AddRelativeTorque(new Vector3(2.0f, 20.0f, 2.0f), ForceMode.Impulse);
        #endregion
    }
    #endregion

    /// <summary>
    /// Applies twice _force as a continuous force to every rigidbody hit along forward, from
    /// `from`, over the distance to target, at each hit point.
    /// </summary>
    private void RayCastAll(Vector3 from, Vector3 target, Vector3 forward)
    {
        //RAYCAST ALL unit it reach target
        var dis = Vector3.Distance(from, target);
        RaycastHit[] hits;
        hits = Physics.RaycastAll(from, forward, dis);
        foreach (RaycastHit hit in hits)
        {
            if (hit.transform.GetComponent<Rigidbody>() != null)
            {
                hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(forward * (_force * 2), hit.point, ForceMode.Force);
            }
        }
    }
}
}
