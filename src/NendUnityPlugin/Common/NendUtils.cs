/*
 * Finds a scene GameObject by name and returns its banner or icon ad component. It returns null
 * when no object has that name. When the object exists but lacks the component, Unity's
 * GetComponent supplies the null result.
 */
using UnityEngine;

namespace NendUnityPlugin.Common
{
    using AD;

    public class NendUtils
    {
        public static NendAdBanner GetBannerComponent(string gameObjectName)
        {
            return GetNendComponent<NendAdBanner>(gameObjectName);
        }

        public static NendAdIcon GetIconComponent(string gameObjectName)
        {
            return GetNendComponent<NendAdIcon>(gameObjectName);
        }

        private static T GetNendComponent<T>(string gameObjectName)
            where T : NendAd
        {
            GameObject gameObject = GameObject.Find(gameObjectName);

            return (null != gameObject) ? gameObject.GetComponent<T>() : null;
        }
    }
}
