/*
 * Holds a user record: Uid, user name, first and last name, and company code.
 */
namespace ZensaRo.Option.Classes
{
	public class User
	{
        public int Uid { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyCode { get; set; }
    }
}
