namespace Resources
{
	/// <summary>Strongly typed access to Messages.resx.</summary>
	internal class Messages
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// There is no lock here, so two threads may each create a manager, and the last
				// assignment is kept.
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("Resources.Messages", typeof(Messages).Assembly);
				return resourceMan;
			}
		}

		internal static string error_only_one_folder
		{
			// This is null when the resource file has no entry by this name.
			get { return ResourceManager.GetString("error_only_one_folder"); }
		}
	}
}
