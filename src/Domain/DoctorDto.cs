namespace Cylaza.Mediware.CAS.Domain
{
    public class DoctorDto
    {
        public string DoCode { get; set; }
        public string DocName { get; set; }
        public string Speciality { get; set; }
    }
}
