/*
 * Reads a binary message catalog from a Resources text asset into a key-to-translation dictionary.
 * Init opens the asset's bytes in a memory stream, and the Messages getter parses them on first
 * access. The getter first checks the leading magic number in either byte order, then reads the
 * string count and the offsets of the original and translated tables. It decodes both tables as
 * UTF-8 strings and pairs them by index. The parsed dictionary is cached; a bad header yields
 * null.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Branono
{
    public class MoParser : IDisposable
    {
        public const uint MAGIC = 0x950412de;
        /// <summary>
        /// This is MAGIC with its bytes reversed; finding it means every header and table value
        /// must go through swap.
        /// </summary>
        public const uint MAGIC_SWAPPED = 0xde120495;

        #region Private Fields

        private bool swappedBytes;
        private BinaryReader reader;
        private Stream stream;
        private TextAsset moBytes;
        private Dictionary<string, string> messages;

        #endregion

        #region Constructors

        public MoParser()
        {
        }

        public MoParser(string filePath)
        {
            this.Init(filePath);
        }
        #endregion

        #region Properties

        public Dictionary<string, string> Messages
        {
            get
            {
                // Parsing happens once, on first access, and later reads return the cache. It
                // assumes the stream is still at the start, since the first read is the header.
                if (this.messages == null && this.stream != null && this.reader != null)
                {
                    // Test the endian type
                    uint magick = reader.ReadUInt32();
                    if (magick != MAGIC && magick != MAGIC_SWAPPED)
                    {
                        // The endian type is invalid.
                        reader.Close();
                        // Setting reader to null makes later calls return null without reading
                        // again.
                        this.reader = null;
                        return null;
                    }
                    else
                    {
                        this.swappedBytes = magick == MAGIC_SWAPPED;
                    }

                    // These unswapped values are read only to move the reader to the following
                    // header fields.
                    uint revision = reader.ReadUInt32();

                    // Get information on the header
                    uint numberOfStrings = this.swap(reader.ReadUInt32());
                    uint originalTableOffset = this.swap(reader.ReadUInt32());
                    uint translationsTableOffset = this.swap(reader.ReadUInt32());
                    // unused values
                    uint hashTableSize = reader.ReadUInt32();
                    uint hashTableOffset = reader.ReadUInt32();

                    // Both tables hold numberOfStrings entries, so keys[i] and values[i] are an
                    // original and its translation.
                    string[] keys = this.GetStrings(numberOfStrings, originalTableOffset);
                    string[] values = this.GetStrings(numberOfStrings, translationsTableOffset);

                    Dictionary<string, string> result = new Dictionary<string, string>(keys.Length);
                    for (int i = 0; i < keys.Length; ++i)
                    {
                        // A duplicate key makes Dictionary.Add throw an ArgumentException.
                        result.Add(keys[i], values[i]);
                    }
                    this.messages = result;
                }
                return this.messages;
            }
        }

        #endregion

        #region Public Methods

        public void Init()
        {
            this.swappedBytes = false;
            this.stream = null;
            // Dispose runs before reader is cleared so that a previous reader is closed.
            this.Dispose();
            this.reader = null;
        }

        public void Init(string filePath)
        {
            this.Init();
            this.moBytes = Resources.Load<TextAsset>(filePath);

            // If the resource is missing, stream and reader stay null and Messages returns null.
            if (this.moBytes != null)
            {
                this.stream = new MemoryStream(this.moBytes.bytes);
                this.reader = new BinaryReader(this.stream);
            }
        }

        public void Dispose()
        {
            if (this.reader != null)
            {
                this.reader.Close();
            }
        }

        #endregion

        #region Private Methods

        private string[] GetStrings(uint numberOfStrings, uint offset)
        {
            List<string> result = new List<string>();
            for (uint i = 0; i < numberOfStrings; ++i)
            {
                // Each table entry is 8 bytes, a length then an offset. Entry 2 of a table at 28
                // is therefore read at 44.
                this.stream.Seek((offset + (i * 8)), SeekOrigin.Begin);
                uint length = this.swap(reader.ReadUInt32());
                uint stringOffset = this.swap(reader.ReadUInt32());
                stream.Seek(stringOffset, SeekOrigin.Begin);
                byte[] stringValue = reader.ReadBytes((int)length);
                result.Add(Encoding.UTF8.GetString(stringValue));
            }

            return result.ToArray();
        }

        private uint swap(uint ui)
        {
            if (!this.swappedBytes)
            {
                return ui;
            }

            // This reverses the byte order, e.g. 0x11223344 becomes 0x44332211.
            return (ui << 24) | ((ui & 0xff00) << 8) | ((ui >> 8) & 0xff00) | (ui >> 24);
        }

        #endregion
    }
}
