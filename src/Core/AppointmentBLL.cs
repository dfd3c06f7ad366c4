using System;
using System.Data;

namespace Cylaza.Mediware.CAS.Core
{
    public class AppointmentBLL
    {
        public DataTable GetAppointmentAsDt(string codes, DateTime fromDate, DateTime toDate, string hoCode)
        {
            return new CssdBLL().GetAppointmentForMachine(codes, fromDate, toDate, hoCode);
        }
    }
}
