/*
 * Exposes a single WCF operation that returns four fixed messages. The messages are rebuilt on
 * every call, so the result never changes. This data is separate from the list behind the Web API
 * controller. Setting the compatibility mode to Allowed lets the service run whether or not the
 * host enables ASP.NET compatibility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using NetworkingClient.Model;

namespace Site.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    public class MessageService
    {
        [OperationContract]
        public List<InstantMessage> GetMessages()
        {
            // A fresh list is built per call, so no caller can change what later calls receive.
            List<InstantMessage> messages = new List<InstantMessage> 
            {
                new InstantMessage() { 
                    // Timestamps are parsed with InvariantCulture, so the month-first strings give
                    // the same values on any server.
                    From = "Nappa", 
                    To = "Vegeta",
                    Text = "Vegeta, what does the scouter say about his power level?",
                    Timestamp = DateTime.Parse("6/1/2012 2:57pm", CultureInfo.InvariantCulture),
                    Id = 1
                },
                new InstantMessage() { 
                    From = "Vegeta", 
                    To = "Nappa",
                    Text = "It's over 9000!!",
                    Timestamp = DateTime.Parse("6/1/2012 2:58pm", CultureInfo.InvariantCulture),
                    Id = 2
                },
                new InstantMessage() { 
                    From = "Nappa", 
                    To = "Vegeta",
                    Text = "9000!?",
                    Timestamp = DateTime.Parse("6/1/2012 2:59pm", CultureInfo.InvariantCulture),
                    Id = 3
                },
                new InstantMessage() { 
                    From = "Nappa", 
                    To = "Vegeta",
                    Text = "There's no way that can be right! It can't!",
                    Timestamp = DateTime.Parse("6/1/2012 3:00pm", CultureInfo.InvariantCulture),
                    Id = 4
                },
            };
            return messages;
        }
    }
}
