// Stand-in for the PCLCrypto package: only the RSA members the app calls (Models/DeviceSettings.cs),
// handed on to System.Security.Cryptography. Not the real library.
using System;
using System.IO;
using System.Security.Cryptography;

namespace PCLCrypto
{
    public enum AsymmetricAlgorithm
    {
        RsaSignPkcs1Sha512
    }

    public enum CryptographicPrivateKeyBlobType
    {
        Pkcs1RsaPrivateKey
    }

    public enum CryptographicPublicKeyBlobType
    {
        Capi1PublicKey
    }

    public interface ICryptographicKey
    {
        byte[] Export(CryptographicPrivateKeyBlobType blobType);
        byte[] ExportPublicKey(CryptographicPublicKeyBlobType blobType);
    }

    public interface IAsymmetricKeyAlgorithmProvider
    {
        ICryptographicKey CreateKeyPair(int keySize);
        ICryptographicKey ImportKeyPair(byte[] keyBlob, CryptographicPrivateKeyBlobType blobType);
    }

    public interface IAsymmetricKeyAlgorithmProviderFactory
    {
        IAsymmetricKeyAlgorithmProvider OpenAlgorithm(AsymmetricAlgorithm algorithm);
    }

    public interface ICryptographicEngine
    {
        byte[] Sign(ICryptographicKey key, byte[] data);
    }

    public static class WinRTCrypto
    {
        public static IAsymmetricKeyAlgorithmProviderFactory AsymmetricKeyAlgorithmProvider { get; } = new RsaProviderFactory();

        public static ICryptographicEngine CryptographicEngine { get; } = new RsaEngine();
    }

    internal class RsaProviderFactory : IAsymmetricKeyAlgorithmProviderFactory
    {
        public IAsymmetricKeyAlgorithmProvider OpenAlgorithm(AsymmetricAlgorithm algorithm) => new RsaProvider();
    }

    internal class RsaProvider : IAsymmetricKeyAlgorithmProvider
    {
        public ICryptographicKey CreateKeyPair(int keySize)
        {
            var rsa = RSA.Create();
            rsa.KeySize = keySize;
            return new RsaKey(rsa);
        }

        public ICryptographicKey ImportKeyPair(byte[] keyBlob, CryptographicPrivateKeyBlobType blobType)
        {
            var rsa = RSA.Create();
            rsa.ImportParameters(Pkcs1.Read(keyBlob));
            return new RsaKey(rsa);
        }
    }

    internal class RsaEngine : ICryptographicEngine
    {
        /// <summary>
        /// RSA PKCS#1 v1.5 signature over the SHA-512 hash of data.
        /// </summary>
        public byte[] Sign(ICryptographicKey key, byte[] data)
        {
            return ((RsaKey)key).Rsa.SignData(data, HashAlgorithmName.SHA512, RSASignaturePadding.Pkcs1);
        }
    }

    internal class RsaKey : ICryptographicKey
    {
        internal RSA Rsa { get; }

        internal RsaKey(RSA rsa)
        {
            Rsa = rsa;
        }

        public byte[] Export(CryptographicPrivateKeyBlobType blobType)
        {
            return Pkcs1.Write(Rsa.ExportParameters(true));
        }

        /// <summary>
        /// CAPI PUBLICKEYBLOB: BLOBHEADER (type 0x06, version 2, CALG_RSA_KEYX), RSAPUBKEY ("RSA1",
        /// bit length, public exponent), then the modulus, all little-endian.
        /// </summary>
        public byte[] ExportPublicKey(CryptographicPublicKeyBlobType blobType)
        {
            var p = Rsa.ExportParameters(false);
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((byte)0x06);
                writer.Write((byte)0x02);
                writer.Write((ushort)0);
                writer.Write(0x0000A400);
                writer.Write(0x31415352);
                writer.Write(p.Modulus.Length * 8);
                var exponent = new byte[4];
                for (int i = 0; i < p.Exponent.Length && i < 4; i++)
                {
                    exponent[i] = p.Exponent[p.Exponent.Length - 1 - i];
                }
                writer.Write(exponent);
                var modulus = (byte[])p.Modulus.Clone();
                Array.Reverse(modulus);
                writer.Write(modulus);
                writer.Flush();
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// PKCS#1 RSAPrivateKey in DER: SEQUENCE { version 0, n, e, d, p, q, dP, dQ, qInv }.
    /// </summary>
    internal static class Pkcs1
    {
        internal static byte[] Write(RSAParameters p)
        {
            using (var body = new MemoryStream())
            {
                foreach (var value in new[] { new byte[] { 0 }, p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ })
                {
                    var trimmed = TrimLeadingZeros(value);
                    var content = trimmed.Length == 0 || (trimmed[0] & 0x80) != 0 ? Prepend0(trimmed) : trimmed;
                    WriteTag(body, 0x02, content);
                }
                using (var result = new MemoryStream())
                {
                    WriteTag(result, 0x30, body.ToArray());
                    return result.ToArray();
                }
            }
        }

        internal static RSAParameters Read(byte[] der)
        {
            int pos = 0;
            var sequence = ReadTag(der, ref pos, 0x30);
            pos = 0;
            var values = new byte[9][];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = TrimLeadingZeros(ReadTag(sequence, ref pos, 0x02));
            }
            int n = values[1].Length;
            int half = (n + 1) / 2;
            return new RSAParameters
            {
                Modulus = values[1],
                Exponent = values[2],
                D = Pad(values[3], n),
                P = Pad(values[4], half),
                Q = Pad(values[5], half),
                DP = Pad(values[6], half),
                DQ = Pad(values[7], half),
                InverseQ = Pad(values[8], half)
            };
        }

        private static void WriteTag(Stream stream, byte tag, byte[] content)
        {
            stream.WriteByte(tag);
            if (content.Length < 0x80)
            {
                stream.WriteByte((byte)content.Length);
            }
            else
            {
                var length = BitConverter.GetBytes(content.Length);
                if (BitConverter.IsLittleEndian) Array.Reverse(length);
                length = TrimLeadingZeros(length);
                stream.WriteByte((byte)(0x80 | length.Length));
                stream.Write(length, 0, length.Length);
            }
            stream.Write(content, 0, content.Length);
        }

        private static byte[] ReadTag(byte[] data, ref int pos, byte tag)
        {
            if (data[pos++] != tag)
                throw new CryptographicException("Not a PKCS#1 RSA private key.");
            int length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[pos++];
            }
            var content = new byte[length];
            Array.Copy(data, pos, content, 0, length);
            pos += length;
            return content;
        }

        private static byte[] TrimLeadingZeros(byte[] value)
        {
            int i = 0;
            while (i < value.Length && value[i] == 0) i++;
            var result = new byte[value.Length - i];
            Array.Copy(value, i, result, 0, result.Length);
            return result;
        }

        private static byte[] Prepend0(byte[] value)
        {
            var result = new byte[value.Length + 1];
            Array.Copy(value, 0, result, 1, value.Length);
            return result;
        }

        private static byte[] Pad(byte[] value, int length)
        {
            if (value.Length >= length) return value;
            var result = new byte[length];
            Array.Copy(value, 0, result, length - value.Length, value.Length);
            return result;
        }
    }
}
