using System;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models.Random
{
    /// <summary>
    /// Deterministic multiplicative congruential generator x = 13^13 * x mod 2^59. The state is
    /// read from and written back to GameState.RandomState on every draw, so the server can
    /// replay an action from the RandomState sent with it. Bounds are inclusive, as in
    /// DefaultRandomNumberGenerator.
    /// </summary>
    public class Mcg59RandomNumberGenerator : IRandomNumberGeneratorWithState
    {
        private const ulong Multiplier = 302875106592253UL; // 13^13
        private const ulong Mask = (1UL << 59) - 1;
        private const double Scale = 1.0 / (1UL << 59);

        private readonly GameViewModel _game;
        private readonly object _lock = new object();

        public Mcg59RandomNumberGenerator(GameViewModel game)
        {
            _game = game;
        }

        /// <summary>
        /// Seeds a state of zero (a fresh game); an existing state is kept.
        /// </summary>
        public void UpdateState()
        {
            lock (_lock)
            {
                var state = _game.State;
                if ((state.RandomState & Mask) == 0)
                    state.RandomState = Seed();
            }
        }

        public string NewGuid()
        {
            var buffer = new byte[16];
            NextBytes(buffer);
            return new Guid(buffer).ToString("N");
        }

        public int Next(int maxValue)
        {
            return Next(0, maxValue);
        }

        public int Next(int minValue, int maxValue)
        {
            if (maxValue <= minValue)
                return minValue;

            var range = (long)maxValue - minValue + 1;
            return (int)(minValue + (long)(NextState() * Scale * range));
        }

        public void NextBytes(byte[] buffer)
        {
            lock (_lock)
            {
                for (var i = 0; i < buffer.Length; i++)
                    buffer[i] = (byte)(NextState() >> 51);
            }
        }

        private ulong NextState()
        {
            lock (_lock)
            {
                var state = _game.State;
                var x = state.RandomState & Mask;
                if (x == 0)
                    x = Seed();
                x = (x * Multiplier) & Mask;
                state.RandomState = x;
                return x;
            }
        }

        /// <summary>
        /// A random odd 59-bit value; an MCG needs an odd state for its full period.
        /// </summary>
        private static ulong Seed()
        {
            return (BitConverter.ToUInt64(Guid.NewGuid().ToByteArray(), 0) & Mask) | 1;
        }
    }
}
