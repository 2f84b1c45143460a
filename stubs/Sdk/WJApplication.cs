// Stand-in for the company SDK's WJApplication (the app's start object): kept across scenes, then SuperOnAwake.
using UnityEngine;

namespace WJGameUtils
{
    public class WJApplication : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            SuperOnAwake();
        }

        protected virtual void SuperOnAwake()
        {
        }
    }
}
