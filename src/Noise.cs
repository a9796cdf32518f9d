/*
 * Hashes the corners of the unit cube around a point through a shuffled table to pick a gradient
 * at each corner. It dots each gradient with the offset to the point and blends the eight results
 * with fade curves on x, y and z. The raw value, about -1 to 1, is then moved into 0 to 1.
 */
namespace Util
{
	/// <summary>
	/// Smooth 3D gradient noise. The permutation comes from a fixed-seed shuffle, so the same input
	/// always gives the same value.
	/// </summary>
	public static class Noise
	{
		static readonly int[] m_perm = MakePermutation(1337);

		static int[] MakePermutation(int seed)
		{
			// The table has 512 entries, and its second half copies the first. Lookups then need
			// no wrap: xi and yi are at most 255, so a is at most 510 and a + 1 at most 511.
			int[] p = new int[512];
			for (int i = 0; i < 256; i++)
				p[i] = i;
			System.Random random = new System.Random(seed);
			for (int i = 255; i > 0; i--)
			{
				int j = random.Next(i + 1);
				int tmp = p[i];
				p[i] = p[j];
				p[j] = tmp;
			}
			for (int i = 0; i < 256; i++)
				p[256 + i] = p[i];
			return p;
		}

		/// <summary>
		/// A value from 0 to 1; 0.5 at every whole-number point.
		/// </summary>
		public static float GetNoise(double x, double y, double z)
		{
			// The & 255 wraps the lattice, so the pattern repeats every 256 units. Negative floors
			// wrap too, for example -1 & 255 = 255.
			int xi = (int)System.Math.Floor(x) & 255, yi = (int)System.Math.Floor(y) & 255, zi = (int)System.Math.Floor(z) & 255;
			x -= System.Math.Floor(x);
			y -= System.Math.Floor(y);
			z -= System.Math.Floor(z);
			double u = Fade(x), v = Fade(y), w = Fade(z);

			int a = m_perm[xi] + yi, aa = m_perm[a] + zi, ab = m_perm[a + 1] + zi;
			int b = m_perm[xi + 1] + yi, ba = m_perm[b] + zi, bb = m_perm[b + 1] + zi;

			double n = Lerp(w,
				Lerp(v, Lerp(u, Grad(m_perm[aa], x, y, z), Grad(m_perm[ba], x - 1, y, z)),
						Lerp(u, Grad(m_perm[ab], x, y - 1, z), Grad(m_perm[bb], x - 1, y - 1, z))),
				Lerp(v, Lerp(u, Grad(m_perm[aa + 1], x, y, z - 1), Grad(m_perm[ba + 1], x - 1, y, z - 1)),
						Lerp(u, Grad(m_perm[ab + 1], x, y - 1, z - 1), Grad(m_perm[bb + 1], x - 1, y - 1, z - 1))));

			// At a whole-number point every offset is zero, so n = 0 and the result is (0 + 1) *
			// 0.5 = 0.5. The clamp keeps any overshoot inside 0 to 1.
			return (float)System.Math.Max(0.0, System.Math.Min(1.0, (n + 1.0) * 0.5));
		}

		static double Fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		static double Lerp(double t, double a, double b) { return a + t * (b - a); }

		static double Grad(int hash, double x, double y, double z)
		{
			int h = hash & 15;
			double u = h < 8 ? x : y;
			double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
			return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
		}
	}
}
