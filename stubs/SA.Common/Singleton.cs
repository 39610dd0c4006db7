// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T>: Instance is the active T found in the scene, or a new
// GameObject named after T holding a new T, made on first access when there is none (or it was destroyed).
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _Instance = null;

        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = Object.FindObjectOfType<T>();
                    if (_Instance == null)
                        _Instance = new GameObject(typeof(T).FullName).AddComponent<T>();
                }
                return _Instance;
            }
        }
    }
}
