// Stand-in for the PCLCrypto package: only the RSA members the app calls (Models/DeviceSettings.cs),
// handed on to System.Security.Cryptography (keys, signing, the CAPI public key blob) and System.Formats.Asn1
// (the DER of the PKCS#1 private key blob). Not the real library.
using System;
using System.Formats.Asn1;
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
        /// CAPI PUBLICKEYBLOB (BLOBHEADER, RSAPUBKEY, modulus), as RSACryptoServiceProvider writes it.
        /// </summary>
        public byte[] ExportPublicKey(CryptographicPublicKeyBlobType blobType)
        {
            using (var csp = new RSACryptoServiceProvider())
            {
                csp.ImportParameters(Rsa.ExportParameters(false));
                return csp.ExportCspBlob(false);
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
            var writer = new AsnWriter(AsnEncodingRules.DER);
            writer.PushSequence();
            writer.WriteInteger(0);
            foreach (var value in new[] { p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ })
            {
                // AsnWriter takes the shortest big-endian form; RSAParameters may carry leading zeros.
                int start = 0;
                while (start < value.Length - 1 && value[start] == 0) start++;
                writer.WriteIntegerUnsigned(value.AsSpan(start));
            }
            writer.PopSequence();
            return writer.Encode();
        }

        internal static RSAParameters Read(byte[] der)
        {
            var sequence = new AsnReader(der, AsnEncodingRules.DER).ReadSequence();
            sequence.ReadIntegerBytes(); // version
            var modulus = Unsigned(sequence, 0);
            int half = (modulus.Length + 1) / 2;
            return new RSAParameters
            {
                Modulus = modulus,
                Exponent = Unsigned(sequence, 0),
                D = Unsigned(sequence, modulus.Length),
                P = Unsigned(sequence, half),
                Q = Unsigned(sequence, half),
                DP = Unsigned(sequence, half),
                DQ = Unsigned(sequence, half),
                InverseQ = Unsigned(sequence, half)
            };
        }

        /// <summary>
        /// The next INTEGER without its sign byte, left-padded with zeros to length (RSAParameters
        /// wants D as long as the modulus and the CRT values half as long).
        /// </summary>
        private static byte[] Unsigned(AsnReader reader, int length)
        {
            var value = reader.ReadIntegerBytes().Span;
            if (value.Length > 1 && value[0] == 0) value = value.Slice(1);
            var result = new byte[Math.Max(length, value.Length)];
            value.CopyTo(result.AsSpan(result.Length - value.Length));
            return result;
        }
    }
}
