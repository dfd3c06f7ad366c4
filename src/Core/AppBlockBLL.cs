using System;
using System.Data;

namespace Cylaza.Mediware.CAS.Core
{
    public class AppBlockBLL
    {
        public DataTable GetAppSlotBlockingForDoctor(string hoCode, string codes, DateTime fromDate, DateTime toDate)
        {
            return new CssdBLL().GetAppSlotBlockingForMachine(codes, fromDate, toDate);
        }
    }
}
