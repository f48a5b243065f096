using System;

namespace NetworkingClient.Model
{
    /// <summary>
    /// A message from one user to another, as the Web API and the WCF service carry it.
    /// </summary>
    public class InstantMessage
    {
        public int Id { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Text { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
