/*
 * Event data for an interstitial load result: the status code and its spot.
 */
using System;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitialLoadEventArgs : EventArgs
    {
        public NendAdInterstitialStatusCode StatusCode { get; set; }
        public string SpotId { get; set; }
    }
}
