/*
 * Plain classes that Newtonsoft.Json fills from, or writes to, the JSON of the remote reservation
 * service called by EveveAPI. Each JsonProperty string is the exact key in the JSON, so the C#
 * property names can change freely but the attribute strings cannot. Reservations come from the
 * books endpoint, statuses from the restaurant endpoint and the access token from the token
 * endpoint. EveveApiTicket is the only one sent out, as the body of a ticket POST.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public partial class EveveAPI
    {
        /// <summary>
        /// Read as the values of an int-keyed dictionary returned by the books endpoint;
        /// GetAvailableReservations filters these and maps them to list DTOs.
        /// </summary>
        public class EveveApiReservation
        {
            [JsonProperty("uid")]
            public int Uid
            {
                get;
                set;
            }

            [JsonProperty("covers")]
            public int Covers
            {
                get;
                set;
            }

            [JsonProperty("tags")]
            public object[] Tags
            {
                get;
                set;
            }

            /// <summary>
            /// Matched against EveveApiStatus.Uid, not against a stage name; a reservation whose
            /// status is not among the shown stages is dropped from the list.
            /// </summary>
            [JsonProperty("status")]
            public int Status
            {
                get;
                set;
            }

            [JsonProperty("bookOptions")]
            public object[] BookOptions
            {
                get;
                set;
            }

            [JsonProperty("guestOptions")]
            public object[] GuestOptions
            {
                get;
                set;
            }

            [JsonProperty("tables")]
            public long[] Tables
            {
                get;
                set;
            }

            /// <summary>
            /// Parsed with the exact format HH:mm, so a value such as 19:30 works while any other
            /// shape makes ParseExact throw FormatException.
            /// </summary>
            [JsonProperty("time")]
            public string Time
            {
                get;
                set;
            }

            [JsonProperty("turn")]
            public double Turn
            {
                get;
                set;
            }

            [JsonProperty("lastName")]
            public string LastName
            {
                get;
                set;
            }

            [JsonProperty("firstName")]
            public string FirstName
            {
                get;
                set;
            }

            [JsonProperty("ccc")]
            public int Ccc
            {
                get;
                set;
            }

            [JsonProperty("phone")]
            public string Phone
            {
                get;
                set;
            }

            [JsonProperty("eMail")]
            public string EMail
            {
                get;
                set;
            }

            [JsonProperty("notes")]
            public string Notes
            {
                get;
                set;
            }

            [JsonProperty("guestNotes")]
            public string GuestNotes
            {
                get;
                set;
            }

            /// <summary>
            /// Holds the table name; it is compared with the sale location name by plain string
            /// equality, which is case-sensitive.
            /// </summary>
            [JsonProperty("on")]
            public string On
            {
                get;
                set;
            }

            [JsonProperty("originalTime")]
            public double OriginalTime
            {
                get;
                set;
            }

        }

        /// <summary>
        /// Built by SetTicket, where Spend and Discount are currency amounts multiplied by 100,
        /// e.g. a net of 23.45 becomes 2345.
        /// </summary>
        public class EveveApiTicket
        {
            [JsonProperty("uid")]
            public int Uid
            {
                get;
                set;
            }

            [JsonProperty("spend")]
            public decimal Spend
            {
                get;
                set;
            }

            [JsonProperty("discount")]
            public decimal Discount
            {
                get;
                set;
            }

            /// <summary>
            /// Each inner array holds the opener POS id, the line quantity and a text built from
            /// product, size, colour and add-ins.
            /// </summary>
            [JsonProperty("items")]
            public object[][] Items
            {
                get;
                set;
            }

        }

        /// <summary>
        /// Only the dictionary values are used; GetStatusesToShow ignores the keys.
        /// </summary>
        public class EveveApiInfo
        {
            [JsonProperty("Status")]
            public IDictionary<string, EveveApiStatus> Status
            {
                get;
                set;
            }

        }

        public class EveveApiStatus
        {
            [JsonProperty("UID")]
            public int Uid
            {
                get;
                set;
            }

            [JsonProperty("Name")]
            public string Name
            {
                get;
                set;
            }

            [JsonProperty("iStage")]
            public int IStage
            {
                get;
                set;
            }

            /// <summary>
            /// Compared with EveveAPI.StatusesToShow to decide which statuses count as shown.
            /// </summary>
            [JsonProperty("Stage")]
            public string Stage
            {
                get;
                set;
            }

            [JsonProperty("RGB")]
            public string Rgb
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Read once per request, since CreateHttpRequest asks for a new token each time.
        /// </summary>
        public class EveveApiTokenInfo
        {
            [JsonProperty("access_token")]
            public string AccessToken
            {
                get;
                set;
            }
        }
    }
}
