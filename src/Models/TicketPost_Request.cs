/*
 * Nests TicketDetails: one item name and its points.
 */
namespace Models
{
    public class TicketPost_Request
    {
        public class TicketDetails
        {
            public string Item { get; set; }
            public decimal Point { get; set; }
        }
    }
}
