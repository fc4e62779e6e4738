/*
 * Carries one row of a rollback listing as fifteen read-write properties, each a plain getter and
 * setter over a private field, with no validation or derived values. It derives from NSEntityBase
 * and has only a default constructor, so every string starts null and the ID starts at zero until
 * set.
 */
using System.Data.Common;

using COSystemLib.Database;
using COSystemLib.Base;

namespace ServiceLib.Entity
{
	/// <summary>
	/// Summary description for ServiceRollbackList
	/// </summary>
	public class ServiceRollbackList:NSEntityBase
	{
		#region Private Members
		
		/// <summary>
		/// Backs the ID property; no property in this class uses this field's own name.
		/// </summary>
		private long ___UserApplysID;
		private string ___ServicesID;
		private string ___CustomerRoomName;
		private string ___ContactName;
		private string ___ContactPhone;
		private string ___LevelName;
		/// <summary>
		/// Held as a string like the other values here, so no date conversion happens in this
		/// class.
		/// </summary>
		private string ___ReceptionDate;
		private string ___AncestorName;
		private string ___Title;
		private string ___Content;
		private string ___SourcesName;
		private string ___StepName;
		private string ___ReceptionUserName;
		private string ___ServiceStateName;
		private string ___SubUserName;
		#endregion 
		/// <summary>
		/// Entity default constructor.
		/// </summary>
		public ServiceRollbackList()
		{
		}

		#region Accessors
	
		/// <summary>
		/// Reads and writes ___UserApplysID, so code that sets ID is setting that field.
		/// </summary>
		public long ID
		{
			get { return ___UserApplysID; }
			set { ___UserApplysID = value;}
		}
	
		/// <summary>
		/// Unlike ID, this identifier is a string rather than a number.
		/// </summary>
		public string ServicesID
		{
			get { return ___ServicesID; }
			set { ___ServicesID = value;}
		}
	
		public string CustomerRoomName
		{
			get { return ___CustomerRoomName; }
			set { ___CustomerRoomName = value;}
		}
	
		public string ContactName
		{
			get { return ___ContactName; }
			set { ___ContactName = value;}
		}
	
		public string ContactPhone
		{
			get { return ___ContactPhone; }
			set { ___ContactPhone = value;}
		}
	
		public string LevelName
		{
			get { return ___LevelName; }
			set { ___LevelName = value;}
		}
	
		public string ReceptionDate
		{
			get { return ___ReceptionDate; }
			set { ___ReceptionDate = value;}
		}
	
		public string AncestorName
		{
			get { return ___AncestorName; }
			set { ___AncestorName = value;}
		}
	
		public string Title
		{
			get { return ___Title; }
			set { ___Title = value;}
		}
	
		public string Content
		{
			get { return ___Content; }
			set { ___Content = value;}
		}
	
		public string SourcesName
		{
			get { return ___SourcesName; }
			set { ___SourcesName = value;}
		}
	
		public string StepName
		{
			get { return ___StepName; }
			set { ___StepName = value;}
		}
	
		public string ReceptionUserName
		{
			get { return ___ReceptionUserName; }
			set { ___ReceptionUserName = value;}
		}
	
		public string ServiceStateName
		{
			get { return ___ServiceStateName; }
			set { ___ServiceStateName = value;}
		}
	
		public string SubUserName
		{
			get { return ___SubUserName; }
			set { ___SubUserName = value;}
		}
		#endregion
	}
}
