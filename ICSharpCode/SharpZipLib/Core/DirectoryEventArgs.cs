namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Event arguments for directories.
	/// </summary>
	public class DirectoryEventArgs : ScanEventArgs
	{
		/// <summary>
		/// Initialise a new instance of <see cref="DirectoryEventArgs"></see>
		/// </summary>
		/// <param name="name">The name for this directory.</param>
		/// <param name="hasMatchingFiles">Flag value indicating if any matching files are contained in this directory.</param>
		public DirectoryEventArgs(string name, bool hasMatchingFiles) : base(name)
		{
			// Fixed at construction, because HasMatchingFiles has no setter. Handlers can read it
			// but not change it. Name comes from ScanEventArgs.
			hasMatchingFiles_ = hasMatchingFiles;
		}

		/// <summary>
		/// Get a value indicating if the directory contains any matching files or not.
		/// </summary>
		public bool HasMatchingFiles
		{
			get { return hasMatchingFiles_; }
		}

        /// <summary>
        /// Flag indicating if the directory has matching files.
        /// </summary>
        private bool hasMatchingFiles_;

    }
}
