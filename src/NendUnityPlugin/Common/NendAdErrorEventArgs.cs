/*
 * Event data for an ad error, holding an error code and a message.
 */
using System;

namespace NendUnityPlugin.Common
{
    public class NendAdErrorEventArgs : EventArgs
    {
        public NendErrorCode ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
