using System.Security.Cryptography;

using ICSharpCode.SharpZipLib.Checksums;

namespace ICSharpCode.SharpZipLib.Encryption
{

    /// <summary>
    /// PkzipClassic embodies the classic or original encryption facilities used in Pkzip archives.
    /// While it has been superceded by more recent and more powerful algorithms, its still in use and
    /// is viable for preventing casual snooping
    /// </summary>
    public abstract class PkzipClassic : SymmetricAlgorithm
    {
        /// <summary>
        /// Generates new encryption keys based on given seed
        /// </summary>
        /// <param name="seed">The seed value to initialise keys with.</param>
        /// <returns>A new key value.</returns>
        static public byte[] GenerateKeys(byte[] seed)
        {
            // Both null and empty seeds are rejected, so every result comes from at least one seed
            // byte.
            if (seed == null)
            {
                throw new System.ArgumentNullException("seed");
            }

            if (seed.Length == 0)
            {
                throw new System.ArgumentException("Length is zero", "seed");
            }

            // The starting values are fixed, so the same seed always yields the same 12 bytes.
            uint[] newKeys = new uint[] { 0x12345678, 0x23456789, 0x34567890 };

            for (int i = 0; i < seed.Length; ++i)
            {
                // Order matters: key1 uses the low byte of the already updated key0, and key2 uses
                // the top byte of the already updated key1. The uint arithmetic wraps modulo 2^32.
                newKeys[0] = Crc32.ComputeCrc32(newKeys[0], seed[i]);
                newKeys[1] = newKeys[1] + (byte)newKeys[0];
                newKeys[1] = newKeys[1] * 134775813 + 1;
                newKeys[2] = Crc32.ComputeCrc32(newKeys[2], (byte)(newKeys[1] >> 24));
            }

            // Each key is written little-endian into 4 bytes: key0 in 0–3, key1 in 4–7, key2 in
            // 8–11. For example, 0x0A0B0C0D becomes 0D 0C 0B 0A.
            byte[] result = new byte[12];
            result[0] = (byte)(newKeys[0] & 0xff);
            result[1] = (byte)((newKeys[0] >> 8) & 0xff);
            result[2] = (byte)((newKeys[0] >> 16) & 0xff);
            result[3] = (byte)(newKeys[0] >> 24);

            result[4] = (byte)(newKeys[1] & 0xff);
            result[5] = (byte)((newKeys[1] >> 8) & 0xff);
            result[6] = (byte)((newKeys[1] >> 16) & 0xff);
            result[7] = (byte)(newKeys[1] >> 24);

            result[8] = (byte)(newKeys[2] & 0xff);
            result[9] = (byte)((newKeys[2] >> 8) & 0xff);
            result[10] = (byte)((newKeys[2] >> 16) & 0xff);
            result[11] = (byte)(newKeys[2] >> 24);
            return result;
        }
    }
}
