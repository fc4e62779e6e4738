/*
 * Groups the values of one survey-plan save as ten read-write properties over private fields, with
 * no base class, validation or logic; a new instance has zero numbers and null strings.
 */
namespace ServiceLib.Entity
{
	/// <summary>
	/// ServiceSurveyPlanE_SaveObject
	/// </summary>
	public class ServiceSurveyPlanE_SaveObject
	{
		#region Private Members
		
		private long ___SurveyPlanID;
		private long ___HouseID;
		private string ___CustomerName;
		private string ___CustomerType;
		private string ___MobilePhone;
		/// <summary>
		/// An int with no values defined here; what each number means is decided outside this
		/// class.
		/// </summary>
		private int ___HouseStatus;
		/// <summary>
		/// Latitude and longitude are stored as strings, so any numeric parsing or range check is
		/// left to callers.
		/// </summary>
		private string ___SurveyLat;
		private string ___SurveyLng;
		private string ___SurveyLocation;
		/// <summary>
		/// Stored as a long, so a caller holding a string ID must convert it before setting this.
		/// </summary>
		private long ___ServiceId;
		#endregion 
		/// <summary>
		/// Entity default constructor.
		/// </summary>
		public ServiceSurveyPlanE_SaveObject()
		{
		}

		#region Accessors
	
		public long SurveyPlanID
		{
			get { return ___SurveyPlanID; }
			set { ___SurveyPlanID = value;}
		}
	
		public long HouseID
		{
			get { return ___HouseID; }
			set { ___HouseID = value;}
		}
	
		public string CustomerName
		{
			get { return ___CustomerName; }
			set { ___CustomerName = value;}
		}
	
		public string CustomerType
		{
			get { return ___CustomerType; }
			set { ___CustomerType = value;}
		}
	
		public string MobilePhone
		{
			get { return ___MobilePhone; }
			set { ___MobilePhone = value;}
		}
	
		public int HouseStatus
		{
			get { return ___HouseStatus; }
			set { ___HouseStatus = value;}
		}
	
		public string SurveyLat
		{
			get { return ___SurveyLat; }
			set { ___SurveyLat = value;}
		}
	
		public string SurveyLng
		{
			get { return ___SurveyLng; }
			set { ___SurveyLng = value;}
		}
	
		public string SurveyLocation
		{
			get { return ___SurveyLocation; }
			set { ___SurveyLocation = value;}
		}
	
		public long ServiceId
		{
			get { return ___ServiceId; }
			set { ___ServiceId = value;}
		}
		#endregion
	}
}
