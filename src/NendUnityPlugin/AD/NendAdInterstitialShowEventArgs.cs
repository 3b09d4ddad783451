/*
 * Event data for an interstitial show attempt: the show result and its spot.
 */
using System;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitialShowEventArgs : EventArgs
    {
        public NendAdInterstitialShowResult ShowResult { get; set; }
        public string SpotId { get; set; }
    }
}
