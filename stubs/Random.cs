// Stand-in for the Unity engine (no Unity on these machines): UnityEngine.Random, a xorshift128 generator.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static uint x, y, z, w;
        static bool seeded;

        // Without InitState the generator is seeded from the clock, as Unity seeds it at start-up.
        public static void InitState(int seed)
        {
            x = (uint)seed;
            y = x * 1812433253u + 1u;
            z = y * 1812433253u + 1u;
            w = z * 1812433253u + 1u;
            seeded = true;
        }

        static uint Next()
        {
            if (!seeded)
                InitState(Environment.TickCount);

            uint t = x ^ (x << 11);
            x = y;
            y = z;
            z = w;
            w = w ^ (w >> 19) ^ t ^ (t >> 8);
            return w;
        }

        // 0 to 1, both included.
        public static float value => (Next() & 0x7FFFFFu) / 8388607f;

        // min to max, both included; reversed bounds are swapped.
        public static float Range(float minInclusive, float maxInclusive)
        {
            if (minInclusive > maxInclusive)
                (minInclusive, maxInclusive) = (maxInclusive, minInclusive);

            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // min included, max excluded; reversed bounds are swapped; equal bounds give that value.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive > maxExclusive)
                (minInclusive, maxExclusive) = (maxExclusive, minInclusive);

            if (minInclusive == maxExclusive)
                return minInclusive;

            long span = (long)maxExclusive - minInclusive;
            return (int)(minInclusive + (long)(Next() % (ulong)span));
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    float px = Range(-1f, 1f), py = Range(-1f, 1f), pz = Range(-1f, 1f);
                    if (px * px + py * py + pz * pz <= 1f)
                        return new Vector3(px, py, pz);
                }
            }
        }
    }
}
