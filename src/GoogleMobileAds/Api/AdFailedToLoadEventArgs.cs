#if (UNITY_ANDROID || UNITY_IPHONE || NETFX_CORE) && !UNITY_EDITOR

using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }

        public string Message { get; set;}
    }
}

#endif
