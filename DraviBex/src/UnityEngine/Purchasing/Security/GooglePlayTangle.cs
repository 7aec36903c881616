/*
 * Has the same shape as the Apple class, with its own byte array, a shorter index table and a
 * different key. IsPopulated is true, so Data passes them to the Unity IAP security helper.
 */
using System;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        private static byte[] data = System.Convert.FromBase64String("T/1+XU9yeXZV+Tf5iHJ+fn56f3zUwfEzzRfXzeJZlZDYSDFpI+MPvT1WloLOZcujUzg3kV+9ESCGzKJaXeedmw1OBPdiHvM3AKuEOMv8iH1/y2BN8JAh2QxTZFmo9fw8KVUdNDyxUOHEUI2iauT+7HhCKgPpNvdIReqs5CV1lywIDh9m5QgAlv0Rrw39fnB/T/1+dX39fn5//K6lnRR6TtA5euhEHKgJHdYyVksCAr8MpalE/ohTxBeceJPDDGL1dZA6Nv+WpMj79GRcVJkHYQeaQuuJjwIIAWonJclj0ooRM5hwCUXiCY4Y3zSdPFKVjEDMxtTXVpMZ5UDUZGedVxq0ObYH8lgOoTsQs7SPf5ezl/ovRt6EN2vTbXkBixDivH18fn9+");
        private static int[] order = new int[] { 0,8,7,13,9,10,10,8,8,12,12,13,13,13,14 };
        private static int key = 127;

        /// <summary>
        /// True, so the null branch in Data is never taken.
        /// </summary>
        public static readonly bool IsPopulated = true;

        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
