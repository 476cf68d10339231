/*
 * Stand-in for fo-dicom's file reading (namespace Dicom), with only the members the plug-in's
 * AbstractLoader calls. DicomFile.Open reads a DICOM Part-10 file: the 128-byte preamble and
 * "DICM", the file meta group (explicit VR little endian) and then the tags of the top-level data
 * set in the transfer syntax the meta group names (implicit or explicit VR little endian, explicit
 * VR big endian, deflated explicit VR little endian). Values of the data set are skipped; only
 * which tags are present is kept. Sequences and encapsulated data of undefined length are walked
 * item by item up to their delimiters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Dicom
{
	/// <summary>How a file is read; this stand-in reads tags only, so there is one way.</summary>
	public enum FileReadOption
	{
		Default
	}

	/// <summary>A data element tag (group, element), equal by value.</summary>
	public sealed class DicomTag : IEquatable<DicomTag>
	{
		public static readonly DicomTag EncapsulatedDocument = new DicomTag(0x0042, 0x0011);

		internal static readonly DicomTag MediaStorageSOPClassUID = new DicomTag(0x0002, 0x0002);
		internal static readonly DicomTag TransferSyntaxUID = new DicomTag(0x0002, 0x0010);

		public DicomTag(ushort group, ushort element)
		{
			Group = group;
			Element = element;
		}

		public ushort Group { get; private set; }

		public ushort Element { get; private set; }

		public bool Equals(DicomTag other)
		{
			return !ReferenceEquals(other, null) && other.Group == Group && other.Element == Element;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as DicomTag);
		}

		public override int GetHashCode()
		{
			return (Group << 16) | Element;
		}

		public override string ToString()
		{
			return string.Format("({0:X4},{1:X4})", Group, Element);
		}
	}

	/// <summary>A unique identifier, equal by its text.</summary>
	public sealed class DicomUID
	{
		public static readonly DicomUID EncapsulatedPDFStorage = new DicomUID("1.2.840.10008.5.1.4.1.1.104.1");

		public DicomUID(string uid)
		{
			UID = uid;
		}

		public string UID { get; private set; }

		public static bool operator ==(DicomUID a, DicomUID b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return ReferenceEquals(a, b);
			}
			return a.UID == b.UID;
		}

		public static bool operator !=(DicomUID a, DicomUID b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj as DicomUID;
		}

		public override int GetHashCode()
		{
			return UID == null ? 0 : UID.GetHashCode();
		}

		public override string ToString()
		{
			return UID;
		}
	}

	/// <summary>The tags present at the top level of a data set.</summary>
	public class DicomDataset
	{
		private readonly HashSet<DicomTag> tags = new HashSet<DicomTag>();

		public bool Contains(DicomTag tag)
		{
			return tags.Contains(tag);
		}

		internal void Add(DicomTag tag)
		{
			tags.Add(tag);
		}
	}

	/// <summary>The file meta group (0002,xxxx).</summary>
	public class DicomFileMetaInformation : DicomDataset
	{
		public DicomUID MediaStorageSOPClassUID { get; internal set; }

		internal string TransferSyntax { get; set; }
	}

	public class DicomFileException : Exception
	{
		public DicomFileException(string message)
			: base(message)
		{
		}
	}

	public class DicomFile
	{
		private const string ImplicitVRLittleEndian = "1.2.840.10008.1.2";
		private const string ExplicitVRBigEndian = "1.2.840.10008.1.2.2";
		private const string DeflatedExplicitVRLittleEndian = "1.2.840.10008.1.2.1.99";
		private const uint UndefinedLength = 0xFFFFFFFF;

		/// <summary>VRs whose explicit form has two reserved bytes and a 32-bit length.</summary>
		private static readonly HashSet<string> LongVRs = new HashSet<string> { "OB", "OD", "OF", "OL", "OV", "OW", "SQ", "SV", "UC", "UN", "UR", "UT", "UV" };

		public DicomFileMetaInformation FileMetaInfo { get; private set; }

		public DicomDataset Dataset { get; private set; }

		/// <summary>
		/// Throws DicomFileException when the file lacks the Part-10 preamble or ends inside an
		/// element, and the usual IO exceptions when it cannot be read.
		/// </summary>
		public static DicomFile Open(string fileName, FileReadOption readOption = FileReadOption.Default)
		{
			using (Stream file = File.OpenRead(fileName))
			{
				byte[] preamble = new byte[132];
				if (file.Read(preamble, 0, preamble.Length) != preamble.Length || Encoding.ASCII.GetString(preamble, 128, 4) != "DICM")
				{
					throw new DicomFileException(string.Format("{0} is not a DICOM Part-10 file", fileName));
				}

				DicomFile dicomFile = new DicomFile();
				dicomFile.FileMetaInfo = new DicomFileMetaInformation();
				Reader meta = new Reader(file, true, false);
				meta.ReadMetaGroup(dicomFile.FileMetaInfo);

				string syntax = dicomFile.FileMetaInfo.TransferSyntax;
				Stream body = syntax == DeflatedExplicitVRLittleEndian ? new DeflateStream(file, CompressionMode.Decompress) : file;
				Reader reader = new Reader(body, syntax != ImplicitVRLittleEndian, syntax == ExplicitVRBigEndian);
				reader.Pending = meta.Pending;
				dicomFile.Dataset = new DicomDataset();
				reader.ReadElements(dicomFile.Dataset, false);
				return dicomFile;
			}
		}

		/// <summary>Reads element headers from a stream in one transfer syntax.</summary>
		private class Reader
		{
			private readonly Stream stream;
			private readonly bool explicitVR;
			private readonly bool bigEndian;
			private readonly byte[] buffer = new byte[8192];

			/// <summary>A tag read ahead by the meta group that belongs to the data set.</summary>
			public DicomTag Pending;

			public Reader(Stream stream, bool explicitVR, bool bigEndian)
			{
				this.stream = stream;
				this.explicitVR = explicitVR;
				this.bigEndian = bigEndian;
			}

			/// <summary>
			/// Reads group 0002 up to the end its group length gives or, without one, up to the
			/// first data set tag, which it keeps.
			/// </summary>
			public void ReadMetaGroup(DicomFileMetaInformation meta)
			{
				long end = -1;
				DicomTag tag;
				while ((end < 0 || stream.Position < end) && (tag = ReadTag()) != null)
				{
					if (tag.Group != 0x0002)
					{
						Pending = tag;
						return;
					}
					string vr;
					uint length = ReadLength(tag, out vr);
					meta.Add(tag);
					if (tag.Element == 0x0000 && length == 4)
					{
						uint groupLength = ReadUInt32();
						end = stream.Position + groupLength;
					}
					else if (tag.Equals(DicomTag.MediaStorageSOPClassUID) || tag.Equals(DicomTag.TransferSyntaxUID))
					{
						string value = Encoding.ASCII.GetString(ReadBytes((int)length)).TrimEnd('\0', ' ');
						if (tag.Equals(DicomTag.MediaStorageSOPClassUID))
						{
							meta.MediaStorageSOPClassUID = new DicomUID(value);
						}
						else
						{
							meta.TransferSyntax = value;
						}
					}
					else
					{
						SkipValue(length, vr);
					}
				}
			}

			/// <summary>
			/// Reads elements until the end of the stream or, inside an item of undefined length,
			/// until its item delimitation; only a top-level set records its tags.
			/// </summary>
			public void ReadElements(DicomDataset dataset, bool inItem)
			{
				DicomTag tag;
				while ((tag = Pending ?? ReadTag()) != null)
				{
					Pending = null;
					string vr;
					uint length = ReadLength(tag, out vr);
					if (tag.Group == 0xFFFE && tag.Element == 0xE00D && inItem)
					{
						return;
					}
					if (dataset != null)
					{
						dataset.Add(tag);
					}
					SkipValue(length, vr);
				}
				if (inItem)
				{
					throw new DicomFileException("Item delimitation missing");
				}
			}

			/// <summary>
			/// Skips a value; one of undefined length is a run of items ended by a sequence
			/// delimitation, each item either of known length or a nested set of elements.
			/// </summary>
			private void SkipValue(uint length, string vr)
			{
				if (length != UndefinedLength)
				{
					Skip(length);
					return;
				}
				while (true)
				{
					DicomTag tag = ReadTag();
					if (tag == null)
					{
						throw new DicomFileException("Sequence delimitation missing");
					}
					uint itemLength = ReadUInt32();
					if (tag.Group == 0xFFFE && tag.Element == 0xE0DD)
					{
						return;
					}
					if (itemLength == UndefinedLength)
					{
						ReadElements(null, true);
					}
					else
					{
						Skip(itemLength);
					}
				}
			}

			/// <summary>Null at the end of the stream.</summary>
			private DicomTag ReadTag()
			{
				byte[] bytes = new byte[4];
				int read = Fill(bytes, 4);
				if (read == 0)
				{
					return null;
				}
				if (read < 4)
				{
					throw new DicomFileException("Unexpected end of file");
				}
				return new DicomTag(ToUInt16(bytes, 0), ToUInt16(bytes, 2));
			}

			/// <summary>Reads the VR (explicit syntaxes) and the value length after a tag.</summary>
			private uint ReadLength(DicomTag tag, out string vr)
			{
				vr = null;
				if (!explicitVR || tag.Group == 0xFFFE)
				{
					return ReadUInt32();
				}
				vr = Encoding.ASCII.GetString(ReadBytes(2));
				if (LongVRs.Contains(vr))
				{
					ReadBytes(2);
					return ReadUInt32();
				}
				byte[] bytes = ReadBytes(2);
				return ToUInt16(bytes, 0);
			}

			private uint ReadUInt32()
			{
				byte[] bytes = ReadBytes(4);
				return bigEndian
					? (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3])
					: (uint)(bytes[3] << 24 | bytes[2] << 16 | bytes[1] << 8 | bytes[0]);
			}

			private ushort ToUInt16(byte[] bytes, int offset)
			{
				return bigEndian
					? (ushort)(bytes[offset] << 8 | bytes[offset + 1])
					: (ushort)(bytes[offset + 1] << 8 | bytes[offset]);
			}

			private byte[] ReadBytes(int count)
			{
				byte[] bytes = new byte[count];
				if (Fill(bytes, count) != count)
				{
					throw new DicomFileException("Unexpected end of file");
				}
				return bytes;
			}

			private int Fill(byte[] bytes, int count)
			{
				int total = 0;
				int read;
				while (total < count && (read = stream.Read(bytes, total, count - total)) > 0)
				{
					total += read;
				}
				return total;
			}

			private void Skip(uint length)
			{
				if (stream.CanSeek)
				{
					if (stream.Position + length > stream.Length)
					{
						throw new DicomFileException("Unexpected end of file");
					}
					stream.Seek(length, SeekOrigin.Current);
					return;
				}
				long left = length;
				while (left > 0)
				{
					int read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
					if (read == 0)
					{
						throw new DicomFileException("Unexpected end of file");
					}
					left -= read;
				}
			}
		}
	}
}
