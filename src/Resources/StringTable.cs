/*
 * Holds a string blob decoded from a manifest resource and reads length-prefixed UTF-16 strings
 * out of it. Callers pass byte offsets into the blob, not string numbers.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Resources;

namespace Resources
{
	internal class StringTable
	{
		internal static readonly Byte[] stringData;

		static StringTable()
		{
			if (stringData == null)
			{
				const int SanityLength = 97;
				const string resName = "UERGQnVkZHlXaXphcmQk";

				// The resource name is kept as Base64 and turned into UTF-8 text before the
				// lookup.
				Byte[] data = System.Convert.FromBase64String(resName);
				string decodedRes = Encoding.UTF8.GetString(data, 0, data.Length);

				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(decodedRes);

				stringData = ResourceDecoder.Decode(SanityLength, stream);
			}
		}

		/// <summary>
		/// The length prefix is one byte 0xxxxxxx, two bytes starting 10, or four bytes starting
		/// 11, giving 7-, 14- or 30-bit lengths; for example, 0x81 0x02 means 258. The length
		/// counts bytes, so 258 bytes decode to 129 characters, and a zero length yields an empty
		/// string.
		/// </summary>
		internal static String GetString(int index)
		{
			int length = 0;

			if ((stringData[index] & 0x80) == 0)
			{
				length = stringData[index];
				index++;
			}
			else if ((stringData[index] & 0x40) == 0)
			{
				length = ((stringData[index] & ~0x80) << 8);
				length |= stringData[index + 1];
				index += 2;
			}
			else
			{
				length = ((stringData[index] & ~0xC0) << 24);
				length |= (stringData[index + 1] << 16);
				length |= (stringData[index + 2] << 8);
				length |= (stringData[index + 3]);
				index += 4;
			}

			if (length < 1)
				return String.Empty;

			String result = System.Text.Encoding.Unicode.GetString(stringData, index, length);

			// Interning makes repeated calls for one offset return the same string instance.
			return String.Intern(result);
		}
	}
}
