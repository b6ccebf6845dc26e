// Stand-in for the ID3 tag library that MainWindow uses, which NuGet doesn't serve.
// It reads the text frames of an ID3v2.3 or ID3v2.4 tag at the start of an mp3 file, and nothing more.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ID3
{
    public class ID3Info
    {
        public ID3Info(string filePath, bool loadData)
        {
            ID3v2Info = new ID3v2(filePath, loadData);
        }

        public ID3v2 ID3v2Info { get; private set; }
    }

    public class ID3v2
    {
        private readonly Dictionary<string, string> textFrames = new Dictionary<string, string>();

        public ID3v2(string filePath, bool loadData)
        {
            if (loadData)
                Load(filePath);
        }

        /// <summary>
        /// The value of a text frame as stored, or "" where the frame or the tag is missing.
        /// </summary>
        public string GetTextFrame(string frameID)
        {
            string value;
            return textFrames.TryGetValue(frameID, out value) ? value : "";
        }

        private void Load(string filePath)
        {
            byte[] tag;
            int version;
            int pos = 0;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(filePath)))
            {
                byte[] header = reader.ReadBytes(10);
                if (header.Length < 10 || Encoding.ASCII.GetString(header, 0, 3) != "ID3")
                    return;
                version = header[3];
                if (version != 3 && version != 4)
                    return;
                tag = reader.ReadBytes(SyncSafe(header, 6));
                if ((header[5] & 0x40) != 0 && tag.Length >= 4)
                    pos = version == 3 ? 4 + PlainSize(tag, 0) : SyncSafe(tag, 0);
            }

            while (pos >= 0 && pos + 10 <= tag.Length && tag[pos] != 0)
            {
                string id = Encoding.ASCII.GetString(tag, pos, 4);
                int size = version == 3 ? PlainSize(tag, pos + 4) : SyncSafe(tag, pos + 4);
                pos += 10;
                if (size < 0 || size > tag.Length - pos)
                    break;
                if (id[0] == 'T' && size > 0 && !textFrames.ContainsKey(id))
                    textFrames[id] = DecodeText(tag, pos, size);
                pos += size;
            }
        }

        // The first byte names the encoding: 0 ISO-8859-1, 1 UTF-16 with BOM, 2 UTF-16 big-endian, 3 UTF-8.
        private static string DecodeText(byte[] data, int start, int length)
        {
            int offset = start + 1;
            int count = length - 1;
            Encoding encoding;
            switch (data[start])
            {
                case 1:
                    bool bigEndian = count >= 2 && data[offset] == 0xFE && data[offset + 1] == 0xFF;
                    if (count >= 2 && (bigEndian || (data[offset] == 0xFF && data[offset + 1] == 0xFE)))
                    {
                        offset += 2;
                        count -= 2;
                    }
                    encoding = new UnicodeEncoding(bigEndian, false);
                    break;
                case 2:
                    encoding = Encoding.BigEndianUnicode;
                    break;
                case 3:
                    encoding = Encoding.UTF8;
                    break;
                default:
                    encoding = Encoding.GetEncoding(28591);
                    break;
            }
            return encoding.GetString(data, offset, count).TrimEnd('\0');
        }

        private static int SyncSafe(byte[] data, int start)
        {
            return (data[start] & 0x7F) << 21 | (data[start + 1] & 0x7F) << 14 | (data[start + 2] & 0x7F) << 7 | (data[start + 3] & 0x7F);
        }

        private static int PlainSize(byte[] data, int start)
        {
            return data[start] << 24 | data[start + 1] << 16 | data[start + 2] << 8 | data[start + 3];
        }
    }
}
