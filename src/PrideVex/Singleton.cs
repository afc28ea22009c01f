using UnityEngine;

namespace PrideVex
{
    /// <summary>
    /// Instance is the scene's object of type T; after a scene load the old one is destroyed, so it
    /// is found again.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
