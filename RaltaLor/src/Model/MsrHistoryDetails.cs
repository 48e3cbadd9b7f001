/*
 * History row for a card read: caller-set sequence number, timestamp text, raw lines, parsed
 * fields and user comment.
 */
namespace RaltaLor.Model
{
	public class MsrHistoryDetails
	{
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

		public MsrRawData RawData
		{
			get;
			set;
		}

		public MsrData Data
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
