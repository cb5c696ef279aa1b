/*
 * XML shapes for the sign-in reply: a tsResponse root in the API namespace wrapping credentials,
 * which carry the token plus the site and user ids.
 */
using System.Xml.Serialization;

namespace Tableau.XmlEntity.Signin
{
    [XmlRoot("credentials")]
    public class Credentials
    {
        [XmlAttribute("token")]
        public string Token { get; set; }

        [XmlElement("site")]
        public Site Site { get; set; }

        /// <summary>
        /// Holds the user element, read through the User class and its id attribute.
        /// </summary>
        [XmlElement("user")]
        public User UserId { get; set; }
    }

    [XmlRoot("tsResponse", Namespace = "http://tableau.com/api")]

    public class SignIn
    {
        [XmlElement("credentials")]
        public Credentials Credential { get; set; }
    }

    [XmlRoot("site")]
    public class Site
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
    }

    [XmlRoot("site")]
    public class User
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
    }
}
