namespace RaltaLor.Model
{
	public class ErrorManager
	{
		private static ErrorManager _errorManager;

        /// <summary>
        /// Disallow external people to create class's instance
        /// </summary>
		private ErrorManager()
		{
		}

		/// <summary>
        /// singleton pattern returns the current instance of this class
		/// </summary>
		/// <returns>
		/// ErrorManager
		/// </returns>
		public static ErrorManager Instance()
		{
			// Lazily created without locking, so two threads racing on first use can each create
			// an instance.
			if (_errorManager == null)
			{
				_errorManager = new ErrorManager();
			}

			return _errorManager;
		}

		public string ErrorDescription
		{
			get;
			set;
		}
	}
}
