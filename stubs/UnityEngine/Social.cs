// Stand-in for Unity's engine (UnityEngine.Social, UnityEngine.SocialPlatforms): platform sign-in, a service not rebuilt — it always answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        private sealed class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[sign-in] authenticate: not available");
                callback(false);
            }
        }
    }
}
