using Models;

namespace Static
{
    public static class Static_RuntimeVariable
    {
        /// <summary>
        /// The logged-in retailer. Empty until the login fills it, so nothing prints before then.
        /// </summary>
        public static Retailer Retailer_Data { get; set; } = new Retailer();
    }
}
