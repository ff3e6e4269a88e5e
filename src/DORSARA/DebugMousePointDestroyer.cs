/*
 * On each Fire1 press, casts a ray from the main camera through the mouse position and acts on
 * whatever it hits according to its tag.
 */
using UnityEngine;

using _DORSARA.PropDetail.Scripts;

namespace DORSARA
{
    public class DebugMousePointDestroyer : MonoBehaviour
    {
        private void Update()
        {
            // fire
            if (Input.GetButtonDown("Fire1"))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    //Get Directiton
                    Vector3 direction = (hit.point - this.transform.position).normalized;
                    //Destroy Object

                    if (hit.collider.CompareTag("Destructible"))
                    {
                        if (hit.transform.GetComponent<DestructionSystem>() != null)
                        {
                            // Damage is fixed at 10 per click and is applied at the hit point.
                            hit.transform.GetComponent<DestructionSystem>().ApplyDamage(10, hit.point);
                        }

                        if (hit.transform.GetComponent<Rigidbody>() != null)
                        {
                            // The push runs from this object, not the camera, to the hit point,
                            // and a single ForceMode.Force call acts for only one physics step.
                            hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(direction * 50f, hit.point, ForceMode.Force);
                        }
                    }

                    if (hit.collider.CompareTag("ShatterGlass"))
                    {
                        if (hit.transform.GetComponent<WindowShatterSingleBase>() != null)
                        {
                            // The window takes no damage amount or point, so one click is enough
                            // to call it.
                            hit.transform.GetComponent<WindowShatterSingleBase>().Destroy();
                        }
                    }
                }
            }
        }
    }
}
