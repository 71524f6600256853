/*
 * Turns the raw text decoded from a barcode into a typed record, then back into display forms.
 * ParseBarcode tries a fixed series of regular expressions against the string and stops at the
 * first that matches. It fills that branch's fields on a new BarcodeContent and sets Type; input
 * that matches nothing becomes TEXT. ConvertToObservableCollection and ConvertToHumanReadableText
 * both switch on Type and read only the fields that branch fills, so Type and those fields must
 * always be set together. The nested records are created lazily by their getters, so readers never
 * see them null.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using QRCode.Resources.Strings;


namespace QRCode.Classes
{
    /// <summary>
    /// Holds one parsed barcode. Type decides which of the properties below carry meaning; the rest
    /// stay null or hold empty, lazily created records.
    /// </summary>
    public class BarcodeContent
    {
        /// <summary>
        /// Backing fields for the lazily created records; each stays null until its property is
        /// first read or assigned.
        /// </summary>
        private vCARD vcard;
        private WIFI wifi;
        private iCAL ical;
        private ZUNE zune;

        /// <summary>
        /// The kind of content ParseBarcode found; the same values also tag each
        /// ResultBarcodeContent entry with its content type and action.
        /// </summary>
        public enum BarcodeType
        {
            VCARD,
            WIFI,
            ICAL,
            URL,
            EMAIL,
            TEL,
            SMS,
            MMS,
            GEO,
            TEXT,
            YOUTUBE,
            ZUNE,
            /// <summary>
            /// ParseBarcode never sets NONE. It is the second tag on entries that offer no extra
            /// action, and a Type of NONE makes both converters return empty output.
            /// </summary>
            NONE
        }

        public BarcodeContent()
        {
        }

        public BarcodeType Type { get; set; }
        /// <summary>
        /// The getter creates an empty vCARD on first read, so the converters can dereference VCARD
        /// without a null check. Assigning null only means the next read creates a fresh record.
        /// Wifi, ICAL and Zune below follow the same rule.
        /// </summary>
        public vCARD VCARD {
            get
            {
                if (vcard == null)
                {
                    vcard = new vCARD();
                }
                return vcard;
            }
            set { vcard = value; }
        }
        public WIFI Wifi
        {
            get
            {
                if(wifi==null)
                {
                    wifi=new WIFI();
                }
                return wifi;
            }
            set { wifi = value; }
        }
        public iCAL ICAL
        {
            get
            {
                if (ical == null)
                {
                    ical = new iCAL();
                }
                return ical;
            }
            set { ical = value; }
        }
        public ZUNE Zune
        {
            get
            {
                if (zune == null)
                {
                    zune = new ZUNE();
                }
                return zune;
            }
            set { zune = value; }
        }
        public string URL { get; set; }
        public string EMail { get; set; }
        public string Telephone { get; set; }
        public string SMS_Recipient { get; set; }
        public string SMS { get; set; }
        public string MMS_Recipient { get; set; }
        public string MMS { get; set; }
        public string Geo { get; set; }
        public string Text { get; set; }
        public string YouTube { get; set; }
        /// <summary>
        /// Set before any pattern is tried, so it holds the untouched input even when parsing falls
        /// back to TEXT.
        /// </summary>
        public string OriginalString { get; set; }

        /// <summary>
        /// Tests patterns in a fixed order and returns at the first that matches anywhere in the
        /// string, because none is anchored to the start. The order settles overlaps: a MECARD
        /// containing "TEL:" reaches the MeCard branch before the TEL branch, and an SMS whose body
        /// holds a link stays SMS because SMS is tested before URL. A null input throws from
        /// Regex.Match.
        /// </summary>
        public static BarcodeContent ParseBarcode(string barcodeContentString)
        {
            BarcodeContent result = new BarcodeContent();
            result.OriginalString = barcodeContentString;
            string pattern;
            Match matched;

            //Zune URL
            pattern = "((http://social.zune.net/)|(zune://))[\\S\\s]*";
            // The pattern ends in [\S\s]*, so the match runs from the prefix to the end of the
            // input, and only text before the prefix is left over for Text.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                if (matched.Value.Contains("zune://"))
                {
                    result.Zune.ContentType = AppResources.WP_APPLICATION_NORMAL;
                    // The identifier is the second piece when the match is split on "=", with
                    // empty pieces dropped: a match ending "?appID=abc" gives "abc". With no "=",
                    // ElementAtOrDefault returns null.
                    result.Zune.ContentIdentifier = matched.Value.Split(new string[] { "=" },StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(1);
                }
                else
                {
                    result.Zune.ContentType = AppResources.WP_MUSIC_NORMAL;
                    // Takes the part after the first "?", removes every "type=" and "&", and puts
                    // the result into a fixed launch address: a query "type=album&id=5" becomes
                    // "albumid=5". With no "?", the null is replaced by an empty string so Replace
                    // never runs on null.
                    result.Zune.ContentIdentifier = string.Format("http://social.zune.net/External/LaunchZuneProtocol.aspx?pathuri=navigate?{0}", (matched.Value.Split(new string[] { "?" }, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(1) ?? string.Empty).Replace("type=", string.Empty).Replace("&", string.Empty));
                }
                // Removing the matched tail from the input leaves any leading text printed before
                // the link, trimmed.
                result.Text = barcodeContentString.Replace(matched.Value, string.Empty).Trim();
                try
                {
                    // Drops one trailing '|' separator from that leading text. When Text is empty,
                    // indexing Length - 1 throws, and the empty catch leaves Text as the empty
                    // string.
                    if(result.Text[result.Text.Length - 1]=='|')
                    {
                        result.Text=result.Text.Substring(0,result.Text.Length-1);
                    }
                }
                catch (Exception)
                {
                }
                result.Type = BarcodeType.ZUNE;
                return result;
            }

            //MeCard
            pattern = "(MECARD:)[\\S\\s]*";
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                // The body is split on ';' with empty pieces removed, so the usual ";;" terminator
                // adds no entry, and a value that contains ';' is cut there. Example:
                // "MECARD:N:A,B;TEL:123;;" yields the entries "N:A,B" and "TEL:123".
                var data = StringExtension.RemoveHeader(matched.Value, ":").Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var value in data)
                {
                    // Keys match regardless of case and surrounding spaces because the header is
                    // upper-cased and trimmed; the content is kept exactly as written.
                    var key = StringExtension.GetHeader(value, ":").ToUpper().Trim();
                    var content = StringExtension.RemoveHeader(value, ":");
                    // Each recognised key overwrites its field, so when a key repeats, only its
                    // last value survives.
                    if(key=="N")
                    {
                        result.VCARD.N = content;
                    }
                    else if(key=="FN")
                    {
                        result.VCARD.FN = content;
                    }
                    else if(key=="PHOTO")
                    {
                        result.VCARD.PHOTO = content;
                    }
                    else if(key=="BDAY")
                    {
                        result.VCARD.BDAY = content;
                    }
                    else if(key=="ADR")
                    {
                        result.VCARD.ADR = content;
                    }
                    else if(key=="LABEL")
                    {
                        result.VCARD.LABEL = content;
                    }
                    else if(key=="TEL")
                    {
                        result.VCARD.TEL = content;
                    }
                    else if(key=="EMAIL")
                    {
                        result.VCARD.EMAIL = content;
                    }
                    else if(key=="MAILER")
                    {
                        result.VCARD.MAILER = content;
                    }
                    else if(key=="TZ")
                    {
                        result.VCARD.TZ = content;
                    }
                    else if(key=="GEO")
                    {
                        result.VCARD.GEO = content;
                    }
                    else if(key=="TITLE")
                    {
                        result.VCARD.TITLE = content;
                    }
                    else if(key=="ROLE")
                    {
                        result.VCARD.ROLE = content;
                    }
                    else if(key=="LOGO")
                    {
                        result.VCARD.LOGO = content;
                    }
                    else if(key=="AGENT")
                    {
                        result.VCARD.AGENT = content;
                    }
                    else if(key=="ORG")
                    {
                        result.VCARD.ORG = content;
                    }
                    else if(key=="NOTE")
                    {
                        result.VCARD.NOTE = content;
                    }
                    else if (key == "REV")
                    {
                        result.VCARD.REV = content;
                    }
                    else if (key == "SOUND")
                    {
                        result.VCARD.SOUND = content;
                    }
                    else if (key == "URL")
                    {
                        result.VCARD.URL = content;
                    }
                    else if (key == "UID")
                    {
                        result.VCARD.UID = content;
                    }
                    else if (key == "VERSION")
                    {
                        result.VCARD.VERSION = content;
                    }
                    else if (key == "KEY")
                    {
                        result.VCARD.KEY = content;
                    }
                    else
                    {
                        // Unknown keys are not dropped: their content, without the key, is
                        // appended to NOTE after a ';'. Concatenating onto a null NOTE treats it
                        // as empty, so a first unknown entry "NICKNAME:Jo" gives NOTE ";Jo".
                        result.VCARD.NOTE += ";" + content;
                    }
                            
                }
                result.Type = BarcodeType.VCARD;
                return result;
            }

           

            //Sms
            pattern = "(SMS|SMSTO):[\\S\\s]*";
            // The alternation SMS|SMSTO still matches "SMSTO:", by backtracking to the second
            // alternative once "SMS" is not followed by ':'.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                // The recipient is the piece before the first ':' of what RemoveHeader returns;
                // for a remainder "555:Hi:there" it is "555".
                result.SMS_Recipient = StringExtension.RemoveHeader(matched.Value, ":").Split(new char[] { ':' })[0];
                // Splitting into at most two pieces keeps later colons inside the message, so
                // "555:Hi:there" gives "Hi:there". Without a second ':' the message is null, which
                // both converters handle as empty text.
                result.SMS = StringExtension.RemoveHeader(matched.Value, ":").Split(new char[] { ':' }, 2).ElementAtOrDefault(1);
                result.Type = BarcodeType.SMS;
                return result;
            }

            //Mms
            pattern = "(MMS|MMSTO):[\\S\\s]*";
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                // Same recipient and message split as the SMS branch, stored in the MMS fields.
                result.MMS_Recipient = StringExtension.RemoveHeader(matched.Value, ":").Split(new char[] { ':' })[0];
                result.MMS = StringExtension.RemoveHeader(matched.Value, ":").Split(new char[] { ':' }, 2).ElementAtOrDefault(1);
                result.Type = BarcodeType.MMS;
                return result;
            }

            //Url
            pattern = "(((https?|ftp|gopher|telnet|file|notes|ms-help):((//)|(\\\\\\\\))|(URLTO:))+[\\w\\d:#@%/;$()~_?\\+-=\\\\\\.&]*)";
            // Accepts the listed schemes followed by // or two backslashes, or the URLTO: form.
            // The match ends at the first character outside the class, such as a space, so words
            // after the link are left for Text.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                // Rewrites the URLTO: form as an http address so the value can be opened as a web
                // link.
                result.URL = matched.Value.Replace("URLTO:", "http://");
                // Text is the input with the link cut out and the ends trimmed. For "Visit <link>
                // today" it becomes "Visit  today", keeping the double space where the link stood.
                result.Text = barcodeContentString.Replace(matched.Value,string.Empty).Trim();
                result.Type = BarcodeType.URL;
                return result; 
            }

            //Email
            pattern = "(MAILTO:)[\\S]*";
            // [\S]* stops at the first whitespace, so only the address token is captured and any
            // surrounding words go to Text.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                result.EMail = StringExtension.RemoveHeader(matched.Value, ":");
                result.Text = barcodeContentString.Replace(matched.Value,string.Empty).Trim();
                result.Type = BarcodeType.EMAIL;
                return result; 
            }
            
            //Tel
            pattern = "(TEL:)[\\S\\s]*";
            // Unlike the MAILTO and GEO patterns, [\S\s]* runs to the end of the input. Telephone
            // therefore takes everything after the header, and Text holds only what came before
            // "TEL:".
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                result.Telephone = StringExtension.RemoveHeader(matched.Value, ":");
                result.Text = barcodeContentString.Replace(matched.Value,string.Empty).Trim();
                result.Type = BarcodeType.TEL;
                return result; 
            }
             
           //Geo location
            pattern = "(GEO):[\\S]*";
            // Captures up to the first whitespace after "GEO:". The coordinates are stored as
            // written; nothing checks their format.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                result.Geo = StringExtension.RemoveHeader(matched.Value, ":");
                result.Text = barcodeContentString.Replace(matched.Value, string.Empty).Trim();
                result.Type = BarcodeType.GEO;
                return result;
            }       

            //Youtube
            pattern = "(youtube):((//)|(\\\\\\\\))[\\S]*";
            // Only the youtube: scheme reaches this branch, because an http link is taken by the
            // URL branch first. The whole match, prefix included, is stored.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                result.YouTube = matched.Value;
                result.Text = barcodeContentString.Replace(matched.Value,string.Empty).Trim();
                result.Type = BarcodeType.YOUTUBE;
                return result; 
            }

            //WIFI
            pattern = "(WIFI):[\\S\\s]*?(;;|$)";
            // The lazy [\S\s]*? stops at the first ";;", or at the end of input if there is none,
            // so text after the terminator survives for Text.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {
                // Removing empty entries drops the pieces produced by ";;". Example:
                // "WIFI:T:WPA;S:Home;P:pw;H:true;;" yields T, S, P and H entries.
                var data = StringExtension.RemoveHeader(matched.Value, ":").Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var value in data)
                {
                    var key = StringExtension.GetHeader(value, ":").ToUpper().Trim();
                    var content = StringExtension.RemoveHeader(value, ":");
                    // T, S and P fill the type, network name and password; a repeated key keeps
                    // its last value.
                    if (key == "T") 
                    {
                        result.Wifi.Type = content;
                    }
                    else if (key == "S")
                    {
                        result.Wifi.SSID = content;
                    }
                    else if (key == "P")
                    {
                        result.Wifi.Password = content;
                    }
                    else
                    {
                        // Unknown entries are appended to Text as ';' plus the content only,
                        // without the key, so the H entry above adds ";true".
                        result.Text += ";" + content;
                    }
                }
                // The leftover input is placed before the collected fragments. In the example
                // above nothing lies outside the match, so Text ends as ";true".
                result.Text = barcodeContentString.Replace(matched.Value,string.Empty).Trim() + result.Text;
                result.Type = BarcodeType.WIFI;
                return result; 
            }

          


            //ICAL
            pattern = "(BEGIN:VEVENT)[\\S\\s]*(END:VEVENT)";
            // Requires both markers. The greedy [\S\s]* spans from the first BEGIN to the last
            // END.
            matched = Regex.Match(barcodeContentString, pattern, RegexOptions.IgnoreCase);
            if (matched.Success)
            {  
                var regex = "(SUMMARY:|DTSTART:|DTEND:)";
                // Markers are removed from the whole input, not just the match. Regex.Split with a
                // capturing group also returns the delimiters as elements, so the array alternates
                // between a field name and the text up to the next name. Example:
                // "BEGIN:VEVENT\nSUMMARY:Party\nDTSTART:X\nEND:VEVENT" gives "\n", "SUMMARY:",
                // "Party\n", "DTSTART:", "X\n".
                var strings = Regex.Split(Regex.Replace(barcodeContentString, "(BEGIN:VEVENT)|(END:VEVENT)", string.Empty, RegexOptions.IgnoreCase), regex, RegexOptions.IgnoreCase);

                // On a field name, ++i moves onto its value, and the loop's own increment then
                // steps past it. Values are not trimmed, so line breaks stay attached to them.
                for (int i = 0; i < strings.Length; i++)
                {
                    if (strings[i].ToUpper() == "SUMMARY:")
                    {
                        result.ICAL.Summary = strings[++i];
                    }
                    else if (strings[i].ToUpper() == "DTSTART:")
                    {
                        result.ICAL.Start = strings[++i];
                    }
                    else if (strings[i].ToUpper() == "DTEND:")
                    {
                        result.ICAL.End = strings[++i];
                    }
                }
                // This branch never sets Text, so ICAL results carry a null Text and the
                // converters add no text line for them.
                result.Type = BarcodeType.ICAL;
                return result; 
            }

            // Fallback when no pattern matched: the whole input is shown as plain text.
            result.Text = barcodeContentString;
            result.Type = BarcodeType.TEXT;
            return result;
        }

        /// <summary>
        /// Builds one display entry per available field of the current Type. Each
        /// ResultBarcodeContent gets a localized label, the value, the content type and a second
        /// type. The second type is NONE except on VCARD entries, where it names the action the
        /// entry offers. Types without a case, such as NONE, return an empty collection.
        /// </summary>
        public ObservableCollection<ResultBarcodeContent> ConvertToObservableCollection()
        {
            var result = new ObservableCollection<ResultBarcodeContent>();
            result.Clear();
            
            switch (Type)
            {
                case BarcodeType.EMAIL:
                    // The primary value is added even when null; only the trailing text entry is
                    // guarded by IsNullOrEmpty.
                    result.Add(new ResultBarcodeContent(AppResources.WP_SEND_EMAIL_NORMAL, EMail,BarcodeType.EMAIL,BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT,BarcodeType.NONE));
                    break;
                case BarcodeType.GEO:
                    result.Add(new ResultBarcodeContent(AppResources.WP_LOCATION_NORMAL, Geo,BarcodeType.GEO,BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT,BarcodeType.NONE));
                    break;
                case BarcodeType.ICAL:
                    // All three labels are always written, so "\n\n" appears only when a value
                    // itself ends in a line break, as parsed ICAL values often do. Collapsing it
                    // stops a Summary "Party\n" from leaving a blank line before the begin label.
                    result.Add(new ResultBarcodeContent(AppResources.WP_CALENDAR_EVENT_NORMAL, string.Format("{0} : {1}\n{2} : {3}\n{4} : {5}", AppResources.WP_SUMMARY_NORMAL, ICAL.Summary, AppResources.WP_BEGIN_NORMAL, ICAL.Start, AppResources.WP_END_NORMAL, ICAL.End).Replace("\n\n", "\n"), BarcodeType.ICAL,BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT,BarcodeType.NONE));
                    break;
                case BarcodeType.MMS:
                    result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_MOBILE_NORMAL, MMS_Recipient, BarcodeType.MMS,BarcodeType.NONE));
                    // SMS and MMS always add both entries, even when the message is null, and the
                    // message entry keeps the SMS or MMS tag rather than TEXT.
                    result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, MMS, BarcodeType.MMS,BarcodeType.NONE));
                    break;
                case BarcodeType.SMS:
                    result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_MOBILE_NORMAL, SMS_Recipient, BarcodeType.SMS,BarcodeType.NONE));
                    result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, SMS, BarcodeType.SMS,BarcodeType.NONE));
                    break;
                case BarcodeType.TEL:
                    result.Add(new ResultBarcodeContent(AppResources.WP_CALL_MOBILE_NORMAL, Telephone, BarcodeType.TEL,BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT, BarcodeType.NONE));
                    break;
                case BarcodeType.TEXT:
                    if(!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT, BarcodeType.NONE));
                    break;
                case BarcodeType.URL:
                    result.Add(new ResultBarcodeContent(AppResources.WP_VIEW_WEBSITE_NORMAL, URL, BarcodeType.URL, BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT,BarcodeType.NONE));
                    break;
                case BarcodeType.VCARD:
                    // Each vCARD field is shown only when non-empty. Fields the parser can fill,
                    // such as FN, ORG or TITLE, are not listed here.
                    if (!string.IsNullOrEmpty(VCARD.N))
                        result.Add(new ResultBarcodeContent(AppResources.WP_NAME_NORMAL, VCARD.N, BarcodeType.VCARD, BarcodeType.NONE));
                    // The same TEL value is added twice, tagged TEL for calling and SMS for
                    // texting.
                    if (!string.IsNullOrEmpty(VCARD.TEL))
                        result.Add(new ResultBarcodeContent(AppResources.WP_CALL_MOBILE_NORMAL, VCARD.TEL, BarcodeType.VCARD, BarcodeType.TEL));
                    if (!string.IsNullOrEmpty(VCARD.TEL))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_MOBILE_NORMAL, VCARD.TEL, BarcodeType.VCARD, BarcodeType.SMS));
                    if (!string.IsNullOrEmpty(VCARD.EMAIL))
                        result.Add(new ResultBarcodeContent(AppResources.WP_SEND_EMAIL_NORMAL, VCARD.EMAIL, BarcodeType.VCARD, BarcodeType.EMAIL));
                    if (!string.IsNullOrEmpty(VCARD.ADR))
                        result.Add(new ResultBarcodeContent(AppResources.WP_ADDRESS_NORMAL, VCARD.ADR, BarcodeType.VCARD, BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(VCARD.URL))
                        result.Add(new ResultBarcodeContent(AppResources.WP_VIEW_WEBSITE_NORMAL, VCARD.URL, BarcodeType.VCARD, BarcodeType.URL));
                    if (!string.IsNullOrEmpty(VCARD.NOTE))
                        result.Add(new ResultBarcodeContent(AppResources.WP_NOTE_NORMAL, VCARD.NOTE, BarcodeType.VCARD,BarcodeType.NONE));
                    break;
                case BarcodeType.WIFI:
                    // Uses the same "\n\n" collapse as the ICAL entry, applied to the three Wi-Fi
                    // values.
                    result.Add(new ResultBarcodeContent(AppResources.WP_WIFI_INFO_NORMAL, string.Format("{0} : {1}\n{2} : {3}\n{4} : {5}", AppResources.WP_AUTHENTICATION_TYPE_NORMAL, Wifi.Type, AppResources.WP_SSID_NORMAL, Wifi.SSID, AppResources.WP_PASSWORD_NORMAL, Wifi.Password).Replace("\n\n", "\n"), BarcodeType.WIFI,BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT,BarcodeType.NONE));
                    break;
                case BarcodeType.YOUTUBE:
                    result.Add(new ResultBarcodeContent(AppResources.WP_VIEW_VIDEO_NORMAL, YouTube, BarcodeType.YOUTUBE,BarcodeType.NONE));
                    if (!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT,BarcodeType.NONE));
                    break;
                case BarcodeType.ZUNE:
                    // Here the text entry comes before the content entry, the reverse of the other
                    // types.
                    if(!string.IsNullOrEmpty(Text))
                        result.Add(new ResultBarcodeContent(AppResources.WP_TEXT_CONTENT_NORMAL, Text, BarcodeType.TEXT, BarcodeType.NONE));
                    result.Add(new ResultBarcodeContent(string.Format("{0} {1}", AppResources.WP_ZUNE_NORMAL,Zune.ContentType), Zune.ContentIdentifier , BarcodeType.ZUNE, BarcodeType.NONE));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a multi-line summary of the same fields, one "label : value" line each, skipping
        /// null or empty values. Every line after a type's first field starts with "\n". If that
        /// first field is empty, the output begins with a newline, as it always does for TEXT and
        /// YOUTUBE, and for ZUNE when Text is set. Example: EMail "x" and Text "hi" give
        /// "&lt;e-mail label&gt; : x\n&lt;text label&gt; : hi". Types without a case return an
        /// empty string.
        /// </summary>
        public string ConvertToHumanReadableText()
        {
            var sb = new StringBuilder(string.Empty);
            switch (Type)
            {
                case BarcodeType.EMAIL:
                    sb.Append(string.IsNullOrEmpty(EMail) ? string.Empty : AppResources.WP_E_MAIL_NORMAL + " : " + EMail);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" +  AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.GEO:
                    sb.Append(string.IsNullOrEmpty(Geo) ? string.Empty : AppResources.WP_LOCATION_NORMAL + " : " + Geo);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.ICAL:
                    sb.Append(string.IsNullOrEmpty(ICAL.Summary) ? string.Empty : AppResources.WP_SUMMARY_NORMAL + " : " + ICAL.Summary);
                    sb.Append(string.IsNullOrEmpty(ICAL.Start) ? string.Empty : "\n" + AppResources.WP_BEGIN_NORMAL + " : " + ICAL.Start);
                    sb.Append(string.IsNullOrEmpty(ICAL.End) ? string.Empty : "\n" + AppResources.WP_END_NORMAL + " : " + ICAL.End);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" +AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.MMS:
                    sb.Append(string.IsNullOrEmpty(MMS_Recipient) ? string.Empty : AppResources.WP_PHONE_NORMAL + " : " + MMS_Recipient);
                    sb.Append(string.IsNullOrEmpty(MMS) ? string.Empty : "\n" + AppResources.WP_MESSAGE_NORMAL + " : " + MMS);
                    break;
                case BarcodeType.SMS:
                    sb.Append(string.IsNullOrEmpty(SMS_Recipient) ? string.Empty : AppResources.WP_PHONE_NORMAL + " : " + SMS_Recipient);
                    sb.Append(string.IsNullOrEmpty(SMS) ? string.Empty : "\n" + AppResources.WP_MESSAGE_NORMAL + " : " + SMS);
                    break;
                case BarcodeType.TEL:
                    sb.Append(string.IsNullOrEmpty(Telephone) ? string.Empty : AppResources.WP_PHONE_NORMAL + " : " + Telephone);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.TEXT:
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.URL:
                    sb.Append(string.IsNullOrEmpty(URL) ? string.Empty : AppResources.WP_WEB_NORMAL + " : " + URL);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.VCARD:
                    sb.Append(string.IsNullOrEmpty(VCARD.N) ? string.Empty : AppResources.WP_NAME_NORMAL + " : " + VCARD.N);
                    sb.Append(string.IsNullOrEmpty(VCARD.TEL) ? string.Empty : "\n" + AppResources.WP_PHONE_NORMAL + " : " + VCARD.TEL);
                    sb.Append(string.IsNullOrEmpty(VCARD.EMAIL) ? string.Empty : "\n" + AppResources.WP_E_MAIL_NORMAL + " : " + VCARD.EMAIL);
                    sb.Append(string.IsNullOrEmpty(VCARD.ADR) ? string.Empty : "\n" + AppResources.WP_ADDRESS_NORMAL + " : " + VCARD.ADR);
                    sb.Append(string.IsNullOrEmpty(VCARD.URL) ? string.Empty : "\n" + AppResources.WP_WEB_NORMAL + " : " + VCARD.URL);
                    sb.Append(string.IsNullOrEmpty(VCARD.NOTE) ? string.Empty : "\n" + AppResources.WP_NOTE_NORMAL + " : " + VCARD.NOTE);
                    break;
                case BarcodeType.WIFI:
                    sb.Append(string.IsNullOrEmpty(Wifi.Type) ? string.Empty : AppResources.WP_AUTHENTICATION_TYPE_NORMAL + " : " + Wifi.Type);
                    sb.Append(string.IsNullOrEmpty(Wifi.SSID) ? string.Empty : "\n" + AppResources.WP_SSID_NORMAL + " : " + Wifi.SSID);
                    sb.Append(string.IsNullOrEmpty(Wifi.Password) ? string.Empty : "\n" + AppResources.WP_PASSWORD_NORMAL + " : " + Wifi.Password);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.YOUTUBE:
                    sb.Append(string.IsNullOrEmpty(YouTube) ? string.Empty : "\n" + AppResources.WP_YOUTUBE_NORMAL + " : " + YouTube);
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    break;
                case BarcodeType.ZUNE:
                    sb.Append(string.IsNullOrEmpty(Text) ? string.Empty : "\n" + AppResources.WP_TEXT_NORMAL + " : " + Text);
                    // The identifier line carries the fixed label and ContentType together, and is
                    // left out when the identifier is null or empty.
                    sb.Append(string.IsNullOrEmpty(Zune.ContentIdentifier) ? string.Empty : string.Format("\n{0} {1} : {2}", AppResources.WP_ZUNE_NORMAL, Zune.ContentType, Zune.ContentIdentifier));
                    break;
            }
            return sb.ToString();
        }
    }
}
