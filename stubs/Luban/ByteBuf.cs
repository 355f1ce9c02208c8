// Stand-in for Luban's runtime (ByteBuf, BeanBase): the game's config tables are read from plain
// text files instead of Luban's binary format. A file is a stream of values: each line is split on
// tabs, every field is one value in order; blank lines and lines starting with '#' are skipped.
// A list is its count followed by its elements; a bool is true/false (or 1/0).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Luban
{
    public class ByteBuf
    {
        private readonly List<string> mValues = new List<string>();
        private int mPos;

        public ByteBuf(string text)
        {
            foreach (var raw in text.Replace("\r", "").Split('\n'))
            {
                if (raw.Length == 0 || raw.StartsWith("#"))
                {
                    continue;
                }
                mValues.AddRange(raw.Split('\t'));
            }
        }

        public ByteBuf(byte[] bytes) : this(Encoding.UTF8.GetString(bytes))
        {
        }

        /// <summary>how many values are left to read</summary>
        public int Size => mValues.Count - mPos;

        private string Next()
        {
            if (mPos >= mValues.Count)
            {
                throw new SerializationException("not enough values");
            }
            return mValues[mPos++];
        }

        public string ReadString() => Next();

        public int ReadInt() => int.Parse(Next().Trim(), CultureInfo.InvariantCulture);

        public int ReadSize() => ReadInt();

        public byte ReadByte() => byte.Parse(Next().Trim(), CultureInfo.InvariantCulture);

        public float ReadFloat() => float.Parse(Next().Trim(), CultureInfo.InvariantCulture);

        public bool ReadBool()
        {
            var v = Next().Trim();
            return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>a count followed by that many byte values</summary>
        public byte[] ReadBytes()
        {
            var bytes = new byte[ReadSize()];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = ReadByte();
            }
            return bytes;
        }
    }

    public class SerializationException : Exception
    {
        public SerializationException(string msg) : base(msg)
        {
        }
    }

    public abstract class BeanBase
    {
        public abstract int GetTypeId();
    }
}
