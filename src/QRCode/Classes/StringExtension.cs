/*
 * String helpers for splitting a header from its value and for removing fragments. Each one
 * catches every exception and returns the content it had reached at that point.
 */
using System;

using System.Collections.ObjectModel;

namespace QRCode.Classes
{
    public static class StringExtension
    {
        public static string RemoveHeader(this string content, string delimiter = ":")
        {
            try
            {
                // Only the first delimiter counts: "TEL:+1:2" becomes "+1:2". With no delimiter,
                // IndexOf gives -1, so delimiterEnd is 0 and the whole string comes back. A null
                // content is caught and returned as null. Only one character past the delimiter's
                // start is skipped.
                int delimiterEnd = content.IndexOf(delimiter) + 1;

                content = content.Substring(delimiterEnd, content.Length - delimiterEnd);
            }
            catch (Exception e)
            {
            }

            return content;
        }

        public static string GetHeader(this string content, string delimiter = ":")
        {
            try
            {
                // Without a delimiter, IndexOf gives -1 and Substring throws, so the catch returns
                // the whole string: "TEL:123" gives "TEL", and "abc" gives "abc".
                int delimiterEnd = content.IndexOf(delimiter);
                content = content.Substring(0, delimiterEnd);
            }
            catch(Exception e)
            {}

            return content;
        }

        public static string RemoveStrings(this string content, Collection<string> removingFragments)
        {
            try
            {
                // Fragments are removed in collection order, so one removal can join text that a
                // later fragment then matches. A null or empty fragment throws, which stops the
                // loop and returns what was removed so far.
                foreach (string fragment in removingFragments)
                {
                    content = content.Replace(fragment, string.Empty);
                }
            }
            catch(Exception e)
            {}
 
            return content;
        }
    }
}
