using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Arguments passed when scan failures are detected.
	/// </summary>
	public class ScanFailureEventArgs : EventArgs
	{
		/// <summary>
		/// Initialise a new instance of <see cref="ScanFailureEventArgs"></see>
		/// </summary>
		/// <param name="name">The name to apply.</param>
		/// <param name="e">The exception to use.</param>
		public ScanFailureEventArgs(string name, Exception e)
		{
			// Name and exception are fixed here; only ContinueRunning can change afterwards.
			name_ = name;
			exception_ = e;
			// Set to true explicitly. This class derives from EventArgs, not ScanEventArgs, so it
			// keeps its own name and continue flag.
			continueRunning_ = true;
		}

		/// <summary>
		/// The applicable name.
		/// </summary>
		public string Name
		{
			get { return name_; }
		}

		/// <summary>
		/// The applicable exception.
		/// </summary>
		public Exception Exception
		{
			get { return exception_; }
		}

		/// <summary>
		/// Get / set a value indicating wether scanning should continue.
		/// </summary>
		public bool ContinueRunning
		{
			get { return continueRunning_; }
			set { continueRunning_ = value; }
		}

		private string name_;
		private Exception exception_;
		private bool continueRunning_;
	}
}
