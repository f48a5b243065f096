/*
 * Serves a Web API for reading, adding, updating and deleting instant messages, all held in one
 * in-memory list that starts with four seeded entries. Every action locks that list, so concurrent
 * requests never see it half-changed. Changes last only as long as the static field does. Missing
 * ids and duplicate posts are silently ignored rather than reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using NetworkingClient.Model;

namespace Site.Controllers
{
    public class MessagesController : ApiController
    {
        /// <summary>
        /// ToList copies the list under the lock, so the response can be enumerated after the lock
        /// is released without racing other requests.
        /// </summary>
        public IEnumerable<InstantMessage> Get()
        {
            // Every request thread shares _data, so each action reads or changes it under its lock.
            lock (_data)
                return _data.ToList();
        }
        /// <summary>
        /// Returns null when no message has this id.
        /// </summary>
        public InstantMessage Get(int id)
        {
            lock (_data)
                return _data.Where(m => m.Id == id).FirstOrDefault();
        }
        public void Post(InstantMessage value)
        {
            lock (_data)
            {
                // If a message with the same Id already exists, the post is dropped without error
                // and the existing entry is kept.
                if (_data.Where(im => im.Id == value.Id).FirstOrDefault() == null)
                {
                    _data.Add(value);
                }
            }
        }
        public void Put(int id, InstantMessage value)
        {
            lock (_data)
            {
                // Updates the stored object in place. Its Id is never changed, and an unknown id
                // is ignored.
                InstantMessage m = _data.Where(im => im.Id == id).FirstOrDefault();
                if (m != null)
                {
                    m.Text = value.Text;
                    m.Timestamp = value.Timestamp;
                    m.To = value.To;
                    m.From = value.From;
                }
            }
        }
        public void Delete(int id)
        {
            lock (_data)
            {
                // Only the first match is removed. Post prevents duplicate Ids, so there is at
                // most one.
                InstantMessage m = _data.Where(im => im.Id == id).FirstOrDefault();
                if (m != null)
                    _data.Remove(m);
            }
        }
        /// <summary>
        /// Being static, the list is shared by every controller instance, even though a new
        /// instance serves each request.
        /// </summary>
        static List<InstantMessage> _data = new List<InstantMessage>()
        {
            new InstantMessage() { 
                // InvariantCulture makes the month-first timestamps parse the same way under any
                // server culture.
                From = "Pilot", 
                To = "CapAvatar",
                Text = "A message from the Gamilon ship, sir:",
                Timestamp = DateTime.Parse("6/1/2012 2:57pm", CultureInfo.InvariantCulture),
                Id = 1
            },
            new InstantMessage() { 
                From = "Pilot", 
                To = "CapAvatar",
                Text = "'Earth fleet, we advise you to surrender now'",
                Timestamp = DateTime.Parse("6/1/2012 2:58pm", CultureInfo.InvariantCulture),
                Id = 2
            },
            new InstantMessage() { 
                From = "Pilot", 
                To = "CapAvatar",
                Text = "What shall I tell them?",
                Timestamp = DateTime.Parse("6/1/2012 2:59pm", CultureInfo.InvariantCulture),
                Id = 3
            },
            new InstantMessage() { 
                From = "CapAvatar", 
                To = "Pilot",
                Text = "Tell them they're idiots!",
                Timestamp = DateTime.Parse("6/1/2012 3:00pm", CultureInfo.InvariantCulture),
                Id = 4
            },
        };
    }
}
