namespace Cylaza.Mediware.CAS.Domain
{
    // A user's rights on a screen.
    public class UserRightsDto
    {
        public bool Delete { get; set; }
    }
}
