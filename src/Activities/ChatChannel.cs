using System;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// A camera effect shown while a show-time mark runs, drawn from the conductor's effect named
    /// after its kind and handed back to its pool on Dispose.
    /// </summary>
    public class ChatChannel : IDisposable
    {
        private GameObject effect;

        public static ChatChannel Create(CameraEffectKind kind)
        {
            ChatChannel channel = new ChatChannel();
            channel.effect = Conductor.Instance.CreateEffect(kind.ToString());
            return channel;
        }

        public void Dispose()
        {
            EffectPool pool = EffectPool.Owner(effect);
            if (pool != null)
            {
                pool.Recycle(effect);
            }
            effect = null;
        }
    }
}
