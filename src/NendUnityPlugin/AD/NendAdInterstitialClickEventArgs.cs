/*
 * Event data for an interstitial click: the click type and the spot it came from.
 */
using System;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitialClickEventArgs : EventArgs
    {
        public NendAdInterstitialClickType ClickType { get; set; }
        public string SpotId { get; set; }
    }
}
