/*
 * Holds a string value alongside a byte array value.
 */
using System;

namespace Shared.Core.Models
{
    public class Base64
    {
        public string String { get; set; }
        public Byte[] Bytes { get; set; }
    }
}
