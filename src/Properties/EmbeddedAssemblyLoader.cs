using System;
using System.IO;
using System.Reflection;

namespace PS3.PROXi.Properties
{
	/// <summary>
	/// Resolves assemblies that are embedded in this assembly's manifest resources.
	/// </summary>
	internal static class EmbeddedAssemblyLoader
	{
		/// <summary>
		/// Registers the resolver with the current AppDomain; calling it again keeps one registration.
		/// </summary>
		internal static void RegisterResourceResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve -= ResolveFromResources;
			AppDomain.CurrentDomain.AssemblyResolve += ResolveFromResources;
		}

		private static Assembly ResolveFromResources(object sender, ResolveEventArgs args)
		{
			string fileName = new AssemblyName(args.Name).Name + ".dll";
			Assembly self = typeof(EmbeddedAssemblyLoader).Assembly;
			foreach (string resource in self.GetManifestResourceNames())
			{
				if (!resource.EndsWith(fileName, StringComparison.OrdinalIgnoreCase))
					continue;
				using (Stream stream = self.GetManifestResourceStream(resource))
				using (MemoryStream memory = new MemoryStream())
				{
					stream.CopyTo(memory);
					return Assembly.Load(memory.ToArray());
				}
			}
			return null;
		}
	}
}
