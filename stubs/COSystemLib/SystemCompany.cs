// Stand-in for COSystemLib.SystemCompany: the company that is using the system.
using System.Configuration;

namespace COSystemLib
{
    public class SystemCompany
    {
        public static SystemCompany Company { get; } = new SystemCompany();

        /// <summary>Read from the setting CompanyID; 0 when it is unset.</summary>
        public int CompanyID { get; set; }

        private SystemCompany()
        {
            int id;
            int.TryParse(ConfigurationManager.AppSettings["CompanyID"], out id);
            CompanyID = id;
        }
    }
}
