using RaltaLor.DataAccess;

namespace RaltaLor.Model
{
	/// <summary>
	/// Read-only view over IConfigurableData. A null config yields defaults: WithFocus, null
	/// strings and false.
	/// </summary>
	public sealed class DestinationApplication : IDestinationApplication
	{
		private IConfigurableData _config;

		/// <summary>
		/// Creates a DestinationAppliction wrapper for IConfigurableData
		/// </summary>
		/// <param name="config"></param>
		public DestinationApplication(IConfigurableData config)
		{
			_config = config;
		}

        /// <summary>
        /// Get selected destination Applicaiton
        /// </summary>
		DestinationApplicationSelection IDestinationApplication.DestinationApplication
		{
			get
			{
				if(_config == null)
				{
					return DestinationApplicationSelection.WithFocus;
				}
				return _config.DestinationApplication;
			}
			// Every setter throws, so callers may only read through this type.
			set
			{
				throw new System.Exception("DestinationApplication does not implement DestinationApplication set");
			}
		}

        /// <summary>
        /// Get selected open document 
        /// </summary>
		public string SelectedOpenDocument
		{
			get
			{
				if(_config == null)
				{
					return null;
				}
				return _config.SelectedOpenDocument;
			}
			set
			{
				throw new System.Exception("DestinationApplication does not implement SelectedOpenDocument set");
			}
		}

        /// <summary>
        /// Get has focus
        /// </summary>
		public bool SelectedOpenDocumentHasFocus
		{
			get
			{
				if(_config == null)
				{
					return false;
				}
				return _config.SelectedOpenDocumentHasFocus;
			}
			set
			{
				throw new System.Exception("DestinationApplication does not implement SelectedOpenDocumentHasFocus set");
			}
		}

        /// <summary>
        /// Get application name
        /// </summary>
		public string ApplicationName
		{
			get
			{
				if(_config == null)
				{
					return null;
				}
				return _config.ApplicationName;
			}
			set
			{
				throw new System.Exception("DestinationApplication does not implement DestinationApplication set");
			}
		}
	}

    /// <summary>
    /// this a cached version of the destination application details as they can change
    /// scenario: user starts capture for alter image, but then puts the madel (license base) app into focus before it completes
    /// resulting in the capture not going to the original, but to the newly focused app
    /// 
    /// </summary>
	public class DestinationApplicationCachedSettings
	{
		/// <summary>
		/// Prevents construction without values, so all four settings are fixed together at capture
		/// time.
		/// </summary>
		private DestinationApplicationCachedSettings(){ }

        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="destinationApplication"></param>
        /// <param name="applicationName"></param>
        /// <param name="selectedOpenDocument"></param>
        /// <param name="selectedOpenDocumentHasFocus"></param>
		public DestinationApplicationCachedSettings(DestinationApplicationSelection destinationApplication, string applicationName, string selectedOpenDocument, bool selectedOpenDocumentHasFocus)
		{
			DestinationApplication = destinationApplication;
			ApplicationName = applicationName;
			SelectedOpenDocument = selectedOpenDocument;
			SelectedOpenDocumentHasFocus = selectedOpenDocumentHasFocus;
		}

        /// <summary>
        /// Syntax to get &amp; set destination application
        /// </summary>
		public DestinationApplicationSelection DestinationApplication
		{
			get;
			private set;
		}

        /// <summary>
        /// Syntax to get Application name
        /// </summary>
		public string ApplicationName
		{
			get;
			private set;
		}

        /// <summary>
        /// Syntax to get slected open doc
        /// </summary>
		public string SelectedOpenDocument
		{
			get;
			private set;
		}

        /// <summary>
        /// Synatx to get has focus
        /// </summary>
		public bool SelectedOpenDocumentHasFocus
		{
			get;
			private set;
		}
	}
}
