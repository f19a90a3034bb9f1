/*
 * Stores a saved sign-in record as a compact binary blob and reads it back. Serialize writes a
 * version byte, the name, the service (empty for null), a one-byte token length with the token
 * bytes, and the biometric flag. The byte-array constructor reads the same fields in the same
 * order, so both sides must change together.
 */
using System.IO;

namespace Shared.Core.Models
{
    public class SavedUserRecord
    {
        byte _version;

        public SavedUserRecord()
        {
            _version = 1;
        }

        public SavedUserRecord(byte[] data)
        {
            // Null or empty data leaves every property at its default, with Token and Service
            // null.
            if (data == null || data.Length == 0)
                return;
            using (var memoryStream = new MemoryStream(data))
            {
                using (var reader = new BinaryReader(memoryStream))
                {
                    _version = reader.ReadByte();

                    // BinaryWriter length-prefixes strings, so each ReadString consumes exactly
                    // one written string.
                    Name = reader.ReadString();
                    Service = reader.ReadString();

                    var count = reader.ReadByte();
                    // A zero count leaves Token null rather than an empty array.
                    if (count > 0)
                        Token = reader.ReadBytes(count);

                    UsingBioMetric = reader.ReadBoolean();

                    // Maps an empty service string back to null, undoing the substitution made in
                    // Serialize.
                    if (string.IsNullOrEmpty(Service))
                        Service = null;
                }
            }
        }


        public string Name { get; set; }
        public string Service { get; set; }
        public byte[] Token { get; set; }
        public bool UsingBioMetric { get; set; }

        

        public byte[] Serialize()
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    //increment the version if the structure changes
                    writer.Write(_version);
                    // Name must be non-null because BinaryWriter rejects null strings, which is
                    // also why Service is substituted.
                    writer.Write(Name);
                    writer.Write(Service == null ? "" : Service);
                    // The length takes one byte, so Token must be non-null and at most 255 bytes
                    // long.
                    writer.Write((byte) Token.Length);
                    if (Token.Length > 0)
                        writer.Write(Token);
                    writer.Write(UsingBioMetric);
                    writer.Flush();
                }

                memoryStream.Flush();
                return memoryStream.ToArray();
            }
        }
    }
}
