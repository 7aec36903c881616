/*
 * Has an empty byte array, an empty index table and a zero key, with IsPopulated false. Data
 * therefore returns null before using any of them.
 */
using System;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class UnityChannelTangle
    {
        private static byte[] data = System.Convert.FromBase64String("");
        private static int[] order = new int[] { };
        private static int key = 0;

        public static readonly bool IsPopulated = false;

        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
