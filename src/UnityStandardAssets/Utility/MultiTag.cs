/*
 * Lets one object carry several tags through a MultiTag component. HasTag is true only when that
 * component is on the object itself and its array contains the tag, so a tag on a parent does not
 * count.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public enum Tags { Furniture, Ground, Box, Can }

    /// <summary>
    /// Gives a GameObject several tags.
    /// </summary>
    public class MultiTag : MonoBehaviour
    {
        public Tags[] Tags = new Tags[0];
    }

    public static class MultiTagUtils
    {
        public static bool HasTag(GameObject gameObject, Tags tag)
        {
            MultiTag multiTag = gameObject.GetComponent<MultiTag>();
            return multiTag != null && Array.IndexOf(multiTag.Tags, tag) >= 0;
        }
    }

    public static class ObjectUtil
    {
        public static bool IsNotNull(UnityEngine.Object obj) => obj != null;
    }
}
