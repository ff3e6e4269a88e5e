/*
 * Keeps one instance per T: the first Awake stores it in the static instance, later ones log a
 * warning and destroy just that component. Overrides of Awake must call base.
 */
using System;
using UnityEngine;


namespace DORSARA
{
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        public static T instance { get; private set; }

        protected virtual void Awake()
        {
            if (SingletonMonoBehaviour<T>.instance != null)
            {
                Debug.LogWarning(this + " another instance has already been registered for this scene, destroying this one");

                UnityEngine.Object.Destroy(this);
                return;
            }

            instance = (T)this;
        }
    }
}
