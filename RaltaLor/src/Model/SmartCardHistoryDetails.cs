/*
 * History row for a smart card read: caller-set sequence number, timestamp text, connection text,
 * ATR string and user comment, all set through properties.
 */
namespace RaltaLor.Model
{
	public class SmartCardHistoryDetails
	{
		public SmartCardHistoryDetails()
		{
		}

		public int Count
		{
			get;
			set;
		}

		public string Datetime
		{
			get;
			set;
		}

		public string Connection
		{
			get;
			set;
		}

		public string ATR
		{
			get;
			set;
		}

		public string UserComment
		{
			get;
			set;
		}
	}
}
