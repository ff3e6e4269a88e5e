/*
 * Routes gunfire and destruction visuals. Callers reach it through the static Instance and ask for
 * muzzle flashes, impacts or object-break effects by enum. Each request is mapped to one shared
 * ParticleSystem field and queued as a PoolEffect, and Update drains one entry per queue per
 * frame, moving that system to the stored pose before playing it. Blood takes its own path:
 * SpawnDecals casts a ray and starts two coroutines that scatter decal prefabs on floor and walls.
 * SplatDecal instead paints a stamp into a render texture, using the stamp and size that
 * DoSplateDecal picks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORSARA
{
    public class EffectPoolManager : MonoBehaviour
    {
        /// <summary>
        /// Holds only the enums callers pass to choose an effect; the Emitt methods below map their
        /// values to ParticleSystem fields.
        /// </summary>
        public class EffectPool
        {
            public enum Impacts
            {
                ImpactPistol,
                ImpactShotgun,
                ImpactWall,
                ImpactWallShotgun,
                ImpactBloodShotgun,
                ImpactBlood
            }

            public enum MuzzleFlashes
            {
                MuzzlePistol,
                MuzzleShotgun,
                MuzzleRifle
            }

            public enum Objects
            {
                DestroyWoodBoxA,
                DestroyWoodBoxB,
                DestroyWoodBoxC,
                DestroyWoodBoxD,
                DestroyWoodBoxE,
                DestroyWoodBoxF,
                DestroyGlassBottleA,
                DestroyPaperBoxA,
                DestroyWindowsGlass,
                DestroyPaper,
            }
        }

        /// <summary>
        /// A queued request: which system to move and the pose to give it. The system is a shared
        /// scene object, so two requests for the same effect move and play that one system twice,
        /// each when Update reaches it.
        /// </summary>
        private class PoolEffect
        {
            public ParticleSystem ParticleSystem;
            public Vector3 Position;
            public Quaternion Rotation;

            /// <summary>
            /// The pose is applied before Play so the burst starts at the requested spot.
            /// </summary>
            public void EmittFX()
            {
                ParticleSystem.transform.position = Position;
                ParticleSystem.transform.rotation = Rotation;
                ParticleSystem.Play();
            }
        }

        /// <summary>
        /// Assigned in Start, so it stays null until this manager's Start has run; with more than
        /// one manager, the last one to start wins.
        /// </summary>
        public static EffectPoolManager Instance;
        /// <summary>
        /// Raised by EmittDecal, SpawnNewDecal and SpawnNewDecalWall; nothing in this class lowers
        /// it.
        /// </summary>
        public int Numberofdecals;

        [Header("MuzzleFlashes")]
        public ParticleSystem MuzzleFXPistol;
        public ParticleSystem MuzzleFXShotgun;
        public ParticleSystem MuzzleFXRifle;

        [Header("Impacts Pistol")]
        public ParticleSystem ImpactPistol;
        public ParticleSystem ImpactPistolWood;
        public ParticleSystem ImpactPistolRock;
        public ParticleSystem ImpactPistolStone;
        public ParticleSystem ImpactPistolMetal;
        public ParticleSystem ImpactPistolElectric;
        public ParticleSystem ImpactPistolPaper;
        public ParticleSystem ImpactPistolGlass;
        public ParticleSystem ImpactPistolSofa;
        public ParticleSystem ImpactPistolTiles;
        public ParticleSystem ImpactPistolConcrete;
        public ParticleSystem ImpactPistolWater;
        public ParticleSystem ImpactShotgun;
        public ParticleSystem ImpactWall;
        public ParticleSystem ImpactWallShotgun;
        public ParticleSystem ImpactBlood;

        [Header("Objects")]
        public ParticleSystem WoodBoxExplode;
        public ParticleSystem GlassBottleExplode;
        public ParticleSystem PaperBoxExplode;
        public ParticleSystem WindowsGlassDestroy;
        public ParticleSystem NewsPaper;

        /// <summary>
        /// InstatiateBloodDecal picks from these at random, so the array needs at least one prefab
        /// before blood decals spawn.
        /// </summary>
        [Header("Blood Decals")]
        public GameObject[] _decalBlood;

        /// <summary>
        /// FIFO queues of pending emissions; Update plays and removes the head of each once per
        /// frame.
        /// </summary>
        List<PoolEffect> _poolList = new List<PoolEffect>();
        List<PoolEffect> _poolListImpact = new List<PoolEffect>();
        /// <summary>
        /// This is scratch state shared by SpawnDecals and its coroutines. _pos is the latest blood
        /// point and targetForward the latest direction toward the start point; each new
        /// SpawnDecals call overwrites both.
        /// </summary>
        private Vector3 toShotOrigin;
        private Vector3 targetForward;
        private Vector3 _debug;
        private Vector3 _pos;
        /// <summary>
        /// layermask filters the floor and wall rays in the decal coroutines; layermaskHit filters
        /// the first ray in SpawnDecals.
        /// </summary>
        public LayerMask layermask;
        public LayerMask layermaskHit;
        public Texture2D aTexture;
        public Texture2D texture;
        public Texture2D[] stampTexture;
        /// <summary>
        /// SplatDecal draws into this target; posX and posY are overwritten with pixel coordinates
        /// on every splat.
        /// </summary>
        public RenderTexture rt;
        public Material mat;
        public float posX = 256f;
        public float posY = 256f;
        public int sizeX = 256;
        public int sizeY = 256;
        /// <summary>
        /// Scales the random 0.3 to 0.6 stamp factor that DoSplateDecal chooses.
        /// </summary>
        public float paintSize = 1f;
        int randomIndex;
        public Transform pshereHIt;
        private float randomPaintSize;

        void Start()
        {
            Instance = this;
        }

        /// <summary>
        /// Queues the flash on the general list; a value outside the three cases queues nothing.
        /// </summary>
        public void EmittMuzzleFlash(Vector3 pos, Quaternion rot, EffectPool.MuzzleFlashes effectType)
        {
            switch (effectType)
            {
                case EffectPool.MuzzleFlashes.MuzzlePistol:
                    PositionAndEmittEffect(MuzzleFXPistol, pos, rot);
                    break;
                case EffectPool.MuzzleFlashes.MuzzleShotgun:
                    PositionAndEmittEffect(MuzzleFXShotgun, pos, rot);
                    break;
                case EffectPool.MuzzleFlashes.MuzzleRifle:
                    PositionAndEmittEffect(MuzzleFXRifle, pos, rot);
                    break;
            }
        }

        /// <summary>
        /// pos is where the blood lands and start is the point SpawnDecals uses to set the ray
        /// direction.
        /// </summary>
        public void EmittDecalBlood(Vector3 pos, Vector3 start)
        {
            SpawnDecals(pos, start);
        }

        /// <summary>
        /// Called for pistol and shotgun material hits, where it raises Numberofdecals.
        /// </summary>
        private void EmittDecal(Vector3 pos, Quaternion rot, MaterialObjectBase.Material mat)
        {
            Vector3 rotation = rot.eulerAngles;
            rotation = new Vector3(rotation.x, rotation.y + 180f, rotation.z);
            Numberofdecals++;
            switch (mat)
            {
                case MaterialObjectBase.Material.Wood:
                break;
                case MaterialObjectBase.Material.Rock:
                break;
                case MaterialObjectBase.Material.Stone:
                break;
                case MaterialObjectBase.Material.Metal:
                break;
                case MaterialObjectBase.Material.Electric:
                break;
                case MaterialObjectBase.Material.Paper:
                break;
                case MaterialObjectBase.Material.Glass:
                break;
                case MaterialObjectBase.Material.Sofa:
                break;
                case MaterialObjectBase.Material.Tiles:
                break;
                case MaterialObjectBase.Material.Concrete:
                break;
                case MaterialObjectBase.Material.Water:
                break;
                case MaterialObjectBase.Material.Wallpaper:
                break;
                case MaterialObjectBase.Material.Brick:
                break;
            }
        }

        /// <summary>
        /// Queues on _poolList, which muzzle flashes, material impacts and object effects share.
        /// These requests therefore wait behind one another, one per frame: three requests in one
        /// frame play over the next three frames.
        /// </summary>
        private void PositionAndEmittEffect(ParticleSystem ps, Vector3 pos, Quaternion rot)
        {
            var pe = new PoolEffect
            {
                ParticleSystem = ps,
                Position = pos,
                Rotation = rot
            };
            _poolList.Add(pe);
        }

        /// <summary>
        /// Queues on the separate impact list, so plain impacts drain alongside _poolList rather
        /// than behind it.
        /// </summary>
        private void PositionAndEmittEffectImpact(ParticleSystem ps, Vector3 pos, Quaternion rot)
        {
            var pe = new PoolEffect
            {
                ParticleSystem = ps,
                Position = pos,
                Rotation = rot
            };
            _poolListImpact.Add(pe);
        }

        /// <summary>
        /// Maps a surface to its pistol impact system. Wallpaper and Brick reuse the concrete
        /// effect, and a material with no case returns null.
        /// </summary>
        private ParticleSystem GetMaterialEffect(MaterialObjectBase.Material material)
        {
            ParticleSystem ps = null;
            switch (material)
            {
                case MaterialObjectBase.Material.Rock:
                ps = ImpactPistolRock;
                break;
                case MaterialObjectBase.Material.Stone:
                ps = ImpactPistolStone;
                break;
                case MaterialObjectBase.Material.Paper:
                ps = ImpactPistolPaper;
                break;
                case MaterialObjectBase.Material.Glass:
                ps = ImpactPistolGlass;
                break;
                case MaterialObjectBase.Material.Sofa:
                ps = ImpactPistolSofa;
                break;
                case MaterialObjectBase.Material.Tiles:
                ps = ImpactPistolTiles;
                break;
                case MaterialObjectBase.Material.Concrete:
                ps = ImpactPistolConcrete;
                break;
                case MaterialObjectBase.Material.Water:
                ps = ImpactPistolWater;
                break;
                case MaterialObjectBase.Material.Wood:
                ps = ImpactPistolWood;
                break;
                case MaterialObjectBase.Material.Metal:
                ps = ImpactPistolMetal;
                break;
                case MaterialObjectBase.Material.Electric:
                ps = ImpactPistolElectric;
                break;
                case MaterialObjectBase.Material.Wallpaper:
                ps = ImpactPistolConcrete;
                break;
                case MaterialObjectBase.Material.Brick:
                ps = ImpactPistolConcrete;
                break;
            }
            return ps;
        }

        /// <summary>
        /// Plain impacts without a surface; ImpactBloodShotgun has no case and queues nothing.
        /// </summary>
        public void EmittImpacts(Vector3 pos, Quaternion rot, EffectPool.Impacts effectType)
        {
            switch (effectType)
            {
                case EffectPool.Impacts.ImpactPistol:
                    PositionAndEmittEffectImpact(ImpactPistol, pos, rot);
                    break;
                case EffectPool.Impacts.ImpactShotgun:
                    PositionAndEmittEffectImpact(ImpactShotgun, pos, rot);
                    break;
                case EffectPool.Impacts.ImpactWall:
                    PositionAndEmittEffectImpact(ImpactWall, pos, rot);
                    break;
                case EffectPool.Impacts.ImpactWallShotgun:
                    PositionAndEmittEffectImpact(ImpactWallShotgun, pos, rot);
                    break;

                case EffectPool.Impacts.ImpactBlood:
                    PositionAndEmittEffectImpact(ImpactBlood, pos, rot);
                    break;
            }
        }

        /// <summary>
        /// In this surface-aware variant, the material picks the system through GetMaterialEffect,
        /// and effectType only decides whether to queue it and whether to call EmittDecal. Pistol
        /// and shotgun do both, ImpactWallShotgun and ImpactBlood only queue, and ImpactWall does
        /// nothing.
        /// </summary>
        public void EmittImpactsMaterial(Vector3 pos, Quaternion rot, EffectPool.Impacts effectType, MaterialObjectBase.Material mat)
        {
            switch (effectType)
            {
                case EffectPool.Impacts.ImpactPistol:
                    PositionAndEmittEffect(GetMaterialEffect(mat), pos, rot);
                    EmittDecal(pos, rot, mat);
                    break;
                case EffectPool.Impacts.ImpactShotgun:
                    PositionAndEmittEffect(GetMaterialEffect(mat), pos, rot);
                    EmittDecal(pos, rot, mat);
                    break;
                case EffectPool.Impacts.ImpactWall:
                    break;
                case EffectPool.Impacts.ImpactWallShotgun:
                    PositionAndEmittEffect(GetMaterialEffect(mat), pos, rot);
                    break;

                case EffectPool.Impacts.ImpactBlood:
                    PositionAndEmittEffect(GetMaterialEffect(mat), pos, rot);
                    break;
            }
        }

        /// <summary>
        /// Every wood box kind shares WoodBoxExplode; the default case throws
        /// ArgumentOutOfRangeException for a value outside the enum, such as a cast integer.
        /// </summary>
        public void EmittObjectDestroyed(Vector3 pos, Quaternion rot, EffectPool.Objects effectType)
        {
            switch (effectType)
            {
                case EffectPool.Objects.DestroyWoodBoxA:
                PositionAndEmittEffect(WoodBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyWoodBoxB:
                PositionAndEmittEffect(WoodBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyWoodBoxC:
                PositionAndEmittEffect(WoodBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyWoodBoxD:
                PositionAndEmittEffect(WoodBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyWoodBoxE:
                PositionAndEmittEffect(WoodBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyWoodBoxF:
                PositionAndEmittEffect(WoodBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyGlassBottleA:
                PositionAndEmittEffect(GlassBottleExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyPaperBoxA:
                PositionAndEmittEffect(PaperBoxExplode, pos, rot);
                break;
                case EffectPool.Objects.DestroyWindowsGlass:
                PositionAndEmittEffect(WindowsGlassDestroy, pos, rot);
                break;
                case EffectPool.Objects.DestroyPaper:
                PositionAndEmittEffect(NewsPaper, pos, rot);
                break;
                default:
                throw new ArgumentOutOfRangeException("effectType", effectType, null);
            }
        }

        /// <summary>
        /// Emits at most one request per list per frame, oldest first, so ten requests queued at
        /// once take ten frames to play out.
        /// </summary>
        void Update()
        {
            if (_poolList.Count > 0)
            {
                _poolList[0].EmittFX();
                _poolList.RemoveAt(0);
            }
            if (_poolListImpact.Count > 0)
            {
                _poolListImpact[0].EmittFX();
                _poolListImpact.RemoveAt(0);
            }
        }

        /// <summary>
        /// Takes OnlyXZHeight(start) minus OnlyXZHeight(position) as the direction toward start. It
        /// then casts an unlimited ray the opposite way against layermaskHit. Only a hit starts the
        /// floor and wall coroutines; a miss spawns nothing.
        /// </summary>
        public void SpawnDecals(Vector3 position, Vector3 start)
        {
            _pos = position;
            targetForward = ExtensionMethods.OnlyXZHeight(start) - ExtensionMethods.OnlyXZHeight(_pos);
            RaycastHit hitInfo;
            Vector3 hitPoint = new Vector3(0, 0, 0);
            toShotOrigin = targetForward;
            if (Physics.Raycast(_pos, -targetForward, out hitInfo, Mathf.Infinity, layermaskHit.value))
            {
                hitPoint = hitInfo.point;
                _debug = hitInfo.point;
                // Started by name so the coroutines run on this manager; both take _pos when they
                // start, as a later call overwrites it while they still run.
                StartCoroutine("DecalSpawnFloor", hitPoint);
                StartCoroutine("DecalSpawnWalls", -toShotOrigin);
            }
        }

        /// <summary>
        /// Walks a jittered point from the blood position toward the wall hit and casts down each
        /// step to lay floor decals.
        /// </summary>
        IEnumerator DecalSpawnFloor(Vector3 hitPoint)
        {
            Ray tRay = new Ray(targetForward, -Vector3.up);
            Vector3 _tempPos = _pos;
            // step is fixed from the frame time at start: at 60 fps, 25 × 0.0167 ≈ 0.42 units per
            // iteration, so a slow first frame gives longer strides.
            float step = 25 * Time.deltaTime;
            // Starting at 3 makes the first qualifying step spawn a decal; after that every fourth
            // one does (steps 1, 5, 9, ...).
            int decalStep = 3;
            // Runs 41 iterations (0 through 40) whatever the distance.
            for (int i = 0; i <= 40; i++)
            {
                float distance = Vector3.Distance(_tempPos, hitPoint);
                RaycastHit hitInfo;
                if (Physics.Raycast(_tempPos, -Vector3.up, out hitInfo, Mathf.Infinity, layermask.value))
                {
                    // Within 0.5 units of the target no decal is placed, though the walk
                    // continues.
                    if (distance > 0.5f)
                    {
                        decalStep++;
                        if (decalStep == 4)
                        {
                            SpawnNewDecal(hitInfo);
                            decalStep = 0;
                        }
                    }
                }
                Vector3 _randomOffset = new Vector3(_tempPos.x + UnityEngine.Random.Range(-0.3f, 0.3f), _tempPos.y, _tempPos.z + UnityEngine.Random.Range(-0.3f, 0.3f));//Move around on XZ at random value.
                // MoveTowards never overshoots, so once the jittered point is within step of
                // hitPoint it lands exactly on it.
                _tempPos = Vector3.MoveTowards(_randomOffset, hitPoint, step);
                // WaitForSeconds resumes no earlier than the next frame, so this runs at most one
                // iteration per frame.
                yield return new WaitForSeconds(.005f);
            }
            yield return null;
        }

        /// <summary>
        /// Spawns a random prefab from _decalBlood with identity rotation and turns it a random
        /// whole 0 to 359 degrees about world up. It then flattens it: X and Z share one random
        /// scale from 2 to 3.5, and Y is fixed at 0.08.
        /// </summary>
        void InstatiateBloodDecal(Vector3 pos, Quaternion rot)
        {
            GameObject decalBlood = Instantiate(_decalBlood[UnityEngine.Random.Range(0, _decalBlood.Length)], pos, Quaternion.identity);
            decalBlood.transform.Rotate(Vector3.up, UnityEngine.Random.Range(0, 360), Space.World);
            var randomScale = UnityEngine.Random.Range(2f, 3.5f);
            decalBlood.transform.localScale = new Vector3(randomScale, 0.08f, randomScale);
        }

        /// <summary>
        /// Counts the decal and spawns it at the floor hit point through InstatiateBloodDecal.
        /// </summary>
        private void SpawnNewDecal(RaycastHit hit)
        {
            Vector3 rotation = new Vector3(hit.normal.x + 90f, hit.normal.y + UnityEngine.Random.Range(0,360), hit.normal.z + 90f);
            Numberofdecals++;
                InstatiateBloodDecal(hit.point, Quaternion.Euler(rotation));
        }

        /// <summary>
        /// Wall hits go through the same spawner, so wall decals are also flat-scaled and spun
        /// about world up.
        /// </summary>
        private void SpawnNewDecalWall(RaycastHit hit)
        {
            Numberofdecals++;
                InstatiateBloodDecal(hit.point, Quaternion.LookRotation(-hit.normal));
        }

        /// <summary>
        /// Casts rays from the blood point in a drifting direction and drops a decal on the first
        /// wall hit and on every fifth hit after it.
        /// </summary>
        IEnumerator DecalSpawnWalls(Vector3 direction)
        {
            // The ray keeps this hit's position, which a later SpawnDecals overwrites in _pos.
            Ray tRay = new Ray(_pos, direction);
            // Adding a vector to a copy of itself rotated by an angle turns it by half that angle
            // and scales it by 2·cos(half). Here that is about -10 degrees about Y and ×1.97 in
            // length.
            direction = direction + Quaternion.AngleAxis(-20, new Vector3(0, 1, 0)) * direction;
            // Starting at 4 makes the first hit spawn; over ten iterations there are at most two
            // wall decals, on hits 1 and 6.
            int decalStep = 4;
            for (int i = 0; i < 10; i++)
            {
                RaycastHit wallHit;
                // Only a hit bends the direction; after a miss the same ray is cast again on the
                // next iteration.
                if (Physics.Raycast(tRay.origin, direction, out wallHit, Mathf.Infinity, layermask.value))
                {
                    var random = UnityEngine.Random.Range(0, 2);
                    // Each hit turns the direction about 2.5 degrees about Y, then 0 or 0.5
                    // degrees about X, since integer Range(0, 2) yields 0 or 1. The length roughly
                    // quadruples per hit.
                    direction = direction + Quaternion.AngleAxis(5, new Vector3(0, 1, 0)) * direction;
                    direction = direction + Quaternion.AngleAxis(random, new Vector3(1, 0, 0)) * direction;
                    decalStep++;
                    if (decalStep == 5)
                    {
                        SpawnNewDecalWall(wallHit);
                        decalStep = 0;
                    }
                }
                yield return new WaitForSeconds(0.01f);
            }
        }

        /// <summary>
        /// Stores the stamp index and size in fields before calling SplatDecal, which reads them.
        /// The size is 0.3 to 0.6 times paintSize, e.g. 0.5 × 2 = 1.
        /// </summary>
        void DoSplateDecal(RaycastHit hit)
        {
            randomIndex = UnityEngine.Random.Range(0, stampTexture.Length);
            randomPaintSize = UnityEngine.Random.Range(0.3f, 0.6f);
            randomPaintSize = randomPaintSize * paintSize;
            SplatDecal(hit);
        }

        /// <summary>
        /// Paints the chosen stamp into rt, centred on the hit's lightmap UV. It reads randomIndex
        /// and randomPaintSize as DoSplateDecal last set them, so a direct call repeats that stamp
        /// and size.
        /// </summary>
        public void SplatDecal(RaycastHit hit)
        {
            RenderTexture.active = rt;
            // UV to pixels: on a 512×512 rt, lightmap UV (0.25, 0.75) gives posX 128 and posY 384.
            posX = hit.lightmapCoord.x * rt.width;
            posY = hit.lightmapCoord.y * rt.height;
            GL.PushMatrix();
            // This pixel matrix puts y = 0 at the top, so the rect flips posY to rt.height − posY
            // and centres the stamp. For example, a 64-pixel stamp at size 0.5 gives a 32×32 rect
            // at x 112, y 512 − 384 − 16 = 112.
            GL.LoadPixelMatrix(0, rt.width, rt.height, 0);
            Graphics.DrawTexture(
            new Rect(
            posX - stampTexture[randomIndex].width * randomPaintSize / 2.0f,
            rt.height - posY - stampTexture[randomIndex].height * randomPaintSize / 2.0f,
            stampTexture[randomIndex].width * randomPaintSize,
            stampTexture[randomIndex].height * randomPaintSize),
            stampTexture[randomIndex]);
            // Restores the matrix, then unbinds rt so later rendering does not land in it.
            GL.PopMatrix();
            RenderTexture.active = null;
        }
    }
}
