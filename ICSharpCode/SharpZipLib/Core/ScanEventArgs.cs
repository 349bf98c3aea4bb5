namespace ICSharpCode.SharpZipLib.Core
{
    using System;

    /// <summary>
    /// Event arguments for scanning.
    /// </summary>
    public class ScanEventArgs : EventArgs
    {
        /// <summary>
        ///  Initialise a new instance of <see cref="ScanEventArgs" />
        /// </summary>
        /// <param name="name">The file or directory name.</param>
        public ScanEventArgs(string name)
        {
            // Name is fixed here; the property has no setter.
            name_ = name;
        }

        /// <summary>
        /// The file or directory name for this event.
        /// </summary>
        public string Name
        {
            get { return name_; }
        }

		/// <summary>
		/// Get set a value indicating if scanning should continue or not.
		/// </summary>
		public bool ContinueRunning
		{
			get { return continueRunning_; }
			set { continueRunning_ = value; }
		}

        // Variables
        private string name_;
        /// <summary>
        /// Starts true, so scanning is marked to continue unless a handler sets ContinueRunning to
        /// false.
        /// </summary>
        private bool continueRunning_ = true;
    }
}
