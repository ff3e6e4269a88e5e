/*
 * Serializable plain class holding raycast hit data fields, with no methods.
 */
using UnityEngine;

[System.Serializable]
public class RayWeapon
{
    public Quaternion normal;
    public string tag;
    public GameObject hitObject;
    public float distance;
    public Vector3 hit;
    public Vector3 heading;
    public RaycastHit rayhit;
}
