using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using NetworkingClient.Model;

namespace Site.Controllers
{
    public class MessagesController : ApiController
    {
        public IEnumerable<InstantMessage> Get()
        {
            return _data;
        }
        public InstantMessage Get(int id)
        {
            return _data.Where(m => m.Id == id).FirstOrDefault();
        }
        public void Post(InstantMessage value)
        {
            if (_data.Where(im => im.Id == value.Id).FirstOrDefault() == null)
            {
                _data.Add(value);
            }
        }
        public void Put(int id, InstantMessage value)
        {
            InstantMessage m = _data.Where(im => im.Id == id).FirstOrDefault();
            if (m != null)
            {
                m.Text = value.Text;
                m.Timestamp = value.Timestamp;
                m.To = value.To;
                m.From = value.From;
            }
        }
        public void Delete(int id)
        {
            InstantMessage m = _data.Where(im => im.Id == id).FirstOrDefault();
            if (m != null)
                _data.Remove(m);
        }
        static List<InstantMessage> _data = new List<InstantMessage>()
        {
            new InstantMessage() { 
                From = "Pilot", 
                To = "CapAvatar",
                Text = "A message from the Gamilon ship, sir:",
                Timestamp = DateTime.Parse("6/1/2012 2:57pm"),
                Id = 1
            },
            new InstantMessage() { 
                From = "Pilot", 
                To = "CapAvatar",
                Text = "'Earth fleet, we advise you to surrender now'",
                Timestamp = DateTime.Parse("6/1/2012 2:58pm"),
                Id = 2
            },
            new InstantMessage() { 
                From = "Pilot", 
                To = "CapAvatar",
                Text = "What shall I tell them?",
                Timestamp = DateTime.Parse("6/1/2012 2:59pm"),
                Id = 3
            },
            new InstantMessage() { 
                From = "CapAvatar", 
                To = "Pilot",
                Text = "Tell them they're idiots!",
                Timestamp = DateTime.Parse("6/1/2012 3:00pm"),
                Id = 4
            },
        };
    }
}
