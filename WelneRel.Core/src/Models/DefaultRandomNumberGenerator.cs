/*
 * Wraps one System.Random behind the generator interface, making both Next overloads include
 * maxValue and building GUID strings from random bytes.
 */
using System;

namespace WelneRel.Core.Models
{
    public class DefaultRandomNumberGenerator : IRandomNumberGenerator
    {
        private System.Random _random = new System.Random();

        public string NewGuid()
        {
            byte[] buffer = new byte[16];
            NextBytes(buffer);
            // Format "N" gives 32 hex digits without hyphens.
            return new Guid(buffer).ToString("N");
        }

        public int Next(int maxValue)
        {
            // Adding one makes maxValue reachable, so Next(5) yields 0 to 5.
            return _random.Next(maxValue + 1);
        }

        public int Next(int minValue, int maxValue)
        {
            return _random.Next(minValue, maxValue + 1);
        }

        public void NextBytes(byte[] buffer)
        {
            _random.NextBytes(buffer);
        }
    }
}
