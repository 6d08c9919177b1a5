using System;
using System.IO;

namespace Resources
{
	// The obfuscator's decoder for the encrypted string table (StringTable) and the hidden embedded
	// assembly (AssemblyLoader). It belongs to the obfuscator, not to this program, and is not
	// rebuilt here: no string table ships with this source, so every call refuses, and each
	// StringTable.GetString call throws.
	internal static class ResourceDecoder
	{
		internal static Byte[] Decode(int sanityLength, Stream stream)
		{
			throw new NotSupportedException("The obfuscator's decoder is not part of this source.");
		}
	}
}
