/*
 * Scene point with an occupied flag that registers itself with GlobalEnemyManager.Instance in
 * Start. In the editor it draws a cyan sphere gizmo and an icon.
 */
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Helpers
{
    public class EnemyInteractionBase : MonoBehaviour
    {

        private bool _isOccupied;
        
        public bool IsOccupied
        {
            get { return _isOccupied; }
            set { _isOccupied = value; }
        }
        #region Editor

        #region Editor Gizmos
        
        private void DrawGizmo(bool selected)
        {
            var color = Color.cyan;
            // Selection raises the fill alpha from 0.1 to 0.3 and, below, the wire alpha from 0.2
            // to 0.5.
            color.a = selected ? 0.3f : 0.1f;
            Gizmos.color = color;
            
            // With the object's local-to-world matrix, the 0.5 sphere at the local origin follows
            // the object's position, rotation and scale.
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawSphere(Vector3.zero, 0.5f);
            
            color.a = selected ? 0.5f : 0.2f;
            Gizmos.color = color;
            
            Gizmos.DrawWireSphere(Vector3.zero, 0.5f);
        }

        public void OnDrawGizmos()
        {
            DrawGizmo(false);
            Gizmos.DrawIcon(transform.position, "/DORSARA/Gizmo_PointOfInterest.png", true);
        }
        
        public void OnDrawGizmosSelected()
        {
            DrawGizmo(true);
        }
        
        #endregion
        #endregion

        private void Start()
        {
            // GlobalEnemyManager.Instance must already exist when Start runs.
            GlobalEnemyManager.Instance.RegisterInteraction(this);
        }
    }
}
