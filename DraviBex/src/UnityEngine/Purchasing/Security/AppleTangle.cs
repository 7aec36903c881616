/*
 * Holds a fixed byte array, an index table and an integer key, and returns the bytes that the
 * Unity IAP security helper builds from them. Unity IAP's receipt validator takes Apple data of
 * this kind as input for its checks. Because IsPopulated is true here, Data always goes on to that
 * helper.
 */
using System;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// Decoded from Base64 once, when the class is first used.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("TZ32cdmKUfvbH3ahhz7RC8nZiXXq4KTn6+rg7fDt6+r3pOvipPH34ebo4aT38OXq4OX24KTw4fbp96Tl9OjhpMfh9vDt4u3n5fDt6+qkxfHw7eLt5+Xw4aTm/aTl6v2k9OX28PTo4aTW6+vwpMfFtJqTibSytLC2rgLMAnOJhYWBgYS05rWPtI2Ch9Ht4u3n5fDt6+qkxfHw7Ov27fD9tfvFLBx9VU7iGKDvlVQnP2CfrkebXbL7RQPRXSMdPbbGf1xR9Rr6JdaitKCCh9GAj5eZxfT06OGkx+H28M1c8hu3kOEl8xBNqYaHhYSFJwaFmwEHAZ8ducOzdi0fxAqoUDUUllwznzkXxqCWrkOLmTLJGNrnTM8Ek6ik5+H28O3i7efl8OGk9Ovo7ef9ROe383O+g6jSb16LpYpePvedyzEGhYSCja4CzAJz5+CBhbQFdrSugqTr4qTw7OGk8Ozh6qTl9PTo7eflt7LetOa1j7SNgofRgIKXhtHXtZeqxCJzw8n7jNq0m4KH0ZmngJy0ktbh6O3l6ufhpOvqpPDs7fek5+H2jNq0BoWVgofRmaSABoWMtAaFgLTo4aTN6ueqtaK0oIKH0YCPl5nF9OMLjDCkc08oqKTr9DK7hbQIM8dLgYSHBoWLhLQGhY6GBoWFhGAVLY0EkK9U7cMQ8o16cO8JqsQic8PJ+/PzquX09Ojhqufr6avl9PTo4eflkrSQgofRgIeXicX09OjhpNbr6/Axvilwi4qEFo81pZKq8FG4iV/mkv60BoXytIqCh9GZi4WFe4CAh4aFD50NWn3P6HGDL6a0hmycunzUjVeLGbl3r82snkx6SjE9il3amFJPuYyvgoWBgYOGhZKa7PDw9Pe+q6vzuaLjpA637nOJBktabyerfdfu3+D9pOX39/Hp4fek5efn4fTw5ern4YmCja4CzAJziYWFgYGEhwaFhYTYtAaAP7QGhyckh4aFhoaFhrSJgo2xtrWwtLey3pOJt7G0trS9trWwtKTHxbQGhaa0iYKNrgLMAnOJhYWF9uXn8O3n4aT38OXw4enh6vD3qrTw7Ov27fD9tZK0kIKH0YCHl4nF9JsVX5rD1G+Badr9AKlvsibTyNFopOXq4KTn4fbw7eLt5+Xw7evqpPQRGv6IIMMP31CSs7dPQIvJSpDtVQv3BeRCn9+NqxY2fMDMdOS8GpFxg2j5vQcP16RXvEA1Ox7Lju97r3gsWPqmsU6hUV2LUu9QJqCnlXMlKDW03GjegLYI7DcLmVrh93vj2uE4Lyf1FsPX0UUrq8U3fH9n9EliJ8iAgpeG0de1l7SVgofRgI6XjsX09Dpw9x9qVuCLT/3LsFwmun38e+9Mq7QFR4KMr4KFgYGDhoa0BTKeBTeCh9GZioCSgJCvVO3DEPKNenDvCbIdyKn8M2kIH1h38x928lbztMtFgrSLgofRmZeFhXuAgbSHhYV7tJmgZm9VM/Rbi8Flo0516fxpYzGTk7SVgofRgI6XjsX09OjhpM3q56q14LGnkc+R3Zk3EHNyGBpL1D5F3NTdI4GN+JPE0pWa8FczD6e/wydR68H6m8jv1BLFDUDw5o+UB8UDtw4F1C4OUV5geFSNg7M08fGl");
        private static int[] order = new int[] { 19,43,42,4,39,6,43,11,17,58,10,27,49,59,44,57,34,41,41,31,38,33,39,33,44,32,36,49,33,33,34,39,35,56,40,47,39,49,59,46,43,57,45,57,55,51,54,54,55,51,50,51,57,55,56,55,58,59,59,59,60 };
        private static int key = 132;

        /// <summary>
        /// A readonly constant flag: true means the three fields hold real input for Data.
        /// </summary>
        public static readonly bool IsPopulated = true;

        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            // The result depends only on the three static fields, which nothing here changes, so
            // repeated calls give the same content.
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
