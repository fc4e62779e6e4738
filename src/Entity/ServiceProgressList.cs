/*
 * Holds one progress record as four read-write properties over private fields, with no checks or
 * logic; it derives from NSEntityBase.
 */
using System.Data.Common;

using COSystemLib.Database;
using COSystemLib.Base;


namespace ServiceLib.Entity
{
	/// <summary>
	/// ServiceProgressList
	/// </summary>
	public class ServiceProgressList:NSEntityBase
	{
		#region Private Members

		private long progressID;
		private string userName;
		private string advice;
		/// <summary>
		/// Kept as a string, so the date's format and any parsing are up to whoever sets or reads
		/// it.
		/// </summary>
		private string dealDate;

		#endregion 

		#region Accessors

		public long ProgressID
		{
			get{ return progressID;}
			set{ progressID = value;}
		}
		public string UserName
		{
			get{ return userName;}
			set{ userName = value;}
		}
		public string Advice
		{
			get{ return advice;}
			set{ advice = value;}
		}
		public string DealDate
		{
			get{ return dealDate;}
			set{ dealDate = value;}
		}
		#endregion
	}
}
