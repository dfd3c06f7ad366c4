using System.Collections.Generic;
using System.Data;
using Cylaza.Mediware.CAS.Domain;

namespace Cylaza.Mediware.CAS.Core
{
    public class DoctorBLL
    {
        // The doctors that match the criteria.
        public List<DoctorDto> Retrieve(Criteria criteria)
        {
            List<DoctorDto> doctors = new List<DoctorDto>();
            string where = criteria.WhereClause == "" ? "" : " WHERE " + criteria.WhereClause;
            foreach (DataRow row in DataAccess.GetDataTable("SELECT DoCode, DocName, Speciality FROM Doctors" + where + " ORDER BY DocName", "", new string[0]).Rows)
                doctors.Add(new DoctorDto { DoCode = (string)row["DoCode"], DocName = (string)row["DocName"], Speciality = (string)row["Speciality"] });
            return doctors;
        }
    }
}
