/*
 * Loads an assembly embedded as a manifest resource and serves resource lookups from it. The
 * static constructor hooks the AppDomain AssemblyResolve and ResourceResolve events, then loads
 * the assembly named after this one plus '&'. OnAssemblyResolve answers that load by decoding the
 * same-named resource stream with ResourceDecoder.Decode and loading the bytes.
 */
using System;
using System.Reflection;
using System.IO;
using System.Resources;

namespace Resources
{
	internal class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(String str) {}
	}

	#region Reflection Resolver

	internal class AssemblyLoader
	{
		static readonly Assembly embeddedAssembly = null;

		static AssemblyLoader()
		{
			// The handlers are attached before Assembly.Load, since that load depends on
			// OnAssemblyResolve.
			AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);

			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			String embeddedResourceName = GetEmbeddedResourceName(thisAssembly);

			embeddedAssembly = Assembly.Load(embeddedResourceName);
		}

		/// <summary>
		/// Has no body; calling it runs the static constructor first if it has not run yet.
		/// </summary>
		internal static void WarmUp()
		{
		}

		//resolve assembly
		private static Assembly OnAssemblyResolve(Object obj, ResolveEventArgs args)
		{
			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			String embeddedResourceName = GetEmbeddedResourceName(thisAssembly);

			const int SanityLength = 97;
			if (!(args.Name.StartsWith(embeddedResourceName)))
			{
				return null;
			}

			Stream stream = thisAssembly.GetManifestResourceStream(embeddedResourceName);

			Byte[] assemblyRawBytes = ResourceDecoder.Decode(SanityLength, stream);

			return Assembly.Load(assemblyRawBytes);
		}

		//resolve original assembly name
		private static String GetEmbeddedResourceName(Assembly assembly)
		{
			// For example, a full name beginning "App, Version=" yields "App&".
			String assemblyFullName = assembly.FullName;
			int index = assemblyFullName.IndexOf(',');
			if (index >= 0)
				assemblyFullName = assemblyFullName.Substring(0, index);

			return (assemblyFullName + '&');
		}

		/// <summary>
		/// Returns the embedded assembly only when it has a manifest resource named exactly as
		/// requested, and returns null before that assembly is loaded.
		/// </summary>
		private static Assembly OnResourceResolve(Object obj, ResolveEventArgs args)
		{
			if (embeddedAssembly != null)
			{
				string[] resourceNames = embeddedAssembly.GetManifestResourceNames();
				foreach (String name in resourceNames)
					if (name == args.Name)
						return embeddedAssembly;

				return null;
			}

			return embeddedAssembly;
		}
	}

	#endregion Reflection Resolver
}
