/*
 * Holds a retailer's code and four on/off settings, filled at login.
 */
namespace Models
{
    public class Retailer
    {
        public string Code { get; set; }
        public bool IsPrintTicket { get; set; }
        public bool IsPrintCancel { get; set; }
        public bool IsPrintClaim { get; set; }
        public bool ShowJackpot { get; set; }
    }
}
