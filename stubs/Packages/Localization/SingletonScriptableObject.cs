// Stand-in for the localization package: a data asset loaded once from Resources under its type's name.
using UnityEngine;

namespace AutoLocalization
{
    public class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
    {
        static T _entity;

        // A destroyed asset compares equal to null, so it is loaded again.
        public static T Entity
        {
            get
            {
                if (_entity == null)
                {
                    _entity = Resources.Load(typeof(T).Name, typeof(T)) as T;
                    SingletonScriptableObject<T> entity = _entity as SingletonScriptableObject<T>;
                    if (entity != null)
                    {
                        entity.Init();
                    }
                }
                return _entity;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
