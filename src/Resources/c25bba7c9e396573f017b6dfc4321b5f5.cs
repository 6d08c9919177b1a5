using System;
using System.IO;

namespace Resources
{
	// The obfuscator's decoder for the encrypted string table (StringTable) and the hidden embedded
	// assembly (AssemblyLoader). It belongs to the obfuscator, not to this program, and is not
	// rebuilt here: no string table ships with this source, so every call refuses, and each
	// StringTable.GetString call throws.
	internal static class c25bba7c9e396573f017b6dfc4321b5f5
	{
		internal static Byte[] c902c406ff321074f8d1b04fdf83a6408(int sanityLength, Stream stream)
		{
			throw new NotSupportedException("The obfuscator's decoder is not part of this source.");
		}
	}
}
