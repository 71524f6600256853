/*
 * Plain data holders for parsed barcode payloads: contact fields, Wi-Fi settings, a calendar event
 * and a Zune content reference. Every member is a public string property, and every class has a
 * parameterless constructor, the shape XmlSerializer needs to create and fill them. Nothing here
 * validates or parses values, so any property may be null.
 */
using System;
using System.Xml.Serialization;
using QRCode.Resources.Strings;


namespace QRCode.Classes
{
    /// <summary>
    /// Property names match vCard property names, and each holds its value as one raw string, so
    /// multi-part values such as N or ADR are not split into parts.
    /// </summary>
    public class vCARD
    {
        public vCARD()
        { }

        public string N { get; set; }
        public string FN { get; set; }

        public string PHOTO { get; set; }
        public string BDAY { get; set; }

        public string ADR { get; set; }
        public string LABEL { get; set; }
        public string TEL { get; set; }
        public string EMAIL { get; set; }
        public string MAILER { get; set; }
        public string TZ { get; set; }
        public string GEO { get; set; }
        public string TITLE { get; set; }
        public string ROLE { get; set; }
        public string LOGO { get; set; }
        public string AGENT { get; set; }
        public string ORG { get; set; }
        public string NOTE { get; set; }
        public string REV { get; set; }
        public string SOUND { get; set; }
        public string URL { get; set; }
        public string UID { get; set; }
        public string VERSION { get; set; }
        public string KEY { get; set; }
    }

    /// <summary>
    /// Type is free text; nothing here limits it to known values.
    /// </summary>
    public class WIFI
    {
        public WIFI()
        { }

        public string Type { get; set; }
        public string SSID { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Start and End are kept as raw strings, not DateTime values.
    /// </summary>
    public class iCAL
    {
        public iCAL()
        { }

        public string Summary { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
    }

    public class ZUNE
    {
        public ZUNE()
        {

        }

        public string ContentType { get; set; }
        public string ContentIdentifier { get; set; }
    }

}
