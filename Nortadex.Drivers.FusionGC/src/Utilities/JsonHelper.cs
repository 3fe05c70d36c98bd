/*
 * Provides JSON helpers and an instrument license check. JsonHelper turns typed objects into JSON
 * text and back using DataContractJsonSerializer. JSONParse is a text-splitting parser that
 * flattens a JSON object into a table that maps slash-joined keys to raw value text, expanding
 * nested objects round by round. LicenseUtility uses JSONParse to read a token and a signature
 * from a security object. It checks that an MD5 of the token plus a fixed salt matches the
 * signature, then compares the token's instrument serial number with the one it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Nortadex.Drivers.FusionGC.Utilities
{
    public static class JsonHelper
    {
        /// <summary>
        /// Deserialize a JSON string to a given type T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonInput"></param>
        /// <returns>Generic type T</returns>
        public static T Deserialize<T>(String jsonInput)
        {
            try
            {
                // The input is encoded as UTF-16LE, and the JSON reader detects UTF-8 or UTF-16
                // from the bytes themselves.
                using (MemoryStream mStream = new MemoryStream(Encoding.Unicode.GetBytes(jsonInput)))
                {
                    DataContractJsonSerializer jSerializer = new DataContractJsonSerializer(typeof(T));
                    return (T)jSerializer.ReadObject(mStream);
                }
            }
            catch 
            {
                throw;
            }
        }


        /// <summary>
        /// Serialize a given object to a JSON string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectToSerialize"></param>
        /// <returns>JSON string</returns>
        public static string Serialize<T>(T objectToSerialize)
        {
            try
            {
                // Null input is rejected before any stream or serializer is created.
                if (objectToSerialize == null)
                {
                    throw new ArgumentNullException();
                }
                using (MemoryStream mStream = new MemoryStream())
                {
                    DataContractJsonSerializer jSerializer = new DataContractJsonSerializer(typeof(T));
                    jSerializer.WriteObject(mStream, objectToSerialize);

                    // The serializer writes UTF-8, so the buffer is decoded as UTF-8; ToArray
                    // copies only the bytes that were written.
                    String jsonString = UTF8Encoding.UTF8.GetString(mStream.ToArray());
                    return jsonString;
                }
            }
            catch 
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Keys are built from the raw text before each colon, so quoted JSON names keep their quotes,
    /// and nested keys are joined with '/'.
    /// </summary>
    public class JSONParse
    {
        string jsonTxt = string.Empty;
        /// <summary>
        /// Maps every discovered key to its raw value text, including leading spaces, quotes and
        /// any nested braces.
        /// </summary>
        System.Collections.Hashtable items = new System.Collections.Hashtable();
        /// <summary>
        /// Holds object-valued members that are still waiting to be expanded by Parse().
        /// </summary>
        System.Collections.Hashtable complexItems = new System.Collections.Hashtable();
        /// <summary>
        /// Lists every key in discovery order; only SaveTargetList reads it.
        /// </summary>
        System.Collections.ArrayList targets = new System.Collections.ArrayList();

        #region Constructor and destructor
        public JSONParse(string jsonTxt)
        {
            this.jsonTxt = jsonTxt;
            // Empty text skips parsing, but null is not equal to Empty and reaches Trim, which
            // throws NullReferenceException.
            if (jsonTxt == string.Empty)
                return;
            Parse();
        }
        ~JSONParse()
        {
            this.jsonTxt = string.Empty;
            this.items.Clear();
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// This function is user to refresh the JSON parser
        /// </summary>
        /// <param name="jsonText">json text buffer or string</param>
        /// <returns>true if sucess</returns>
        public bool LoadText(string jsonText)
        {
            // Replaces the text and empties items without parsing, and leaves targets and
            // complexItems as they were, so later lookups on this instance return false.
            this.jsonTxt = jsonText;
            this.items.Clear();
            return true;
        }
        /// <summary>
        /// Parses the JSON source and gets the 
        /// </summary>
        /// <param name="path">xml path in the form of /settings/encoder</param>
        /// <param name="result">the variable to hold the result, only if the function 
        ///     sucessfully returns</param>
        /// <returns>true if the requested item is available</returns>
        public bool Parse(string path, ref string result)
        {
            // The path must match a stored key exactly, for example "\"token\"" for a top-level
            // token member.
            if (this.items[path] == null)
            {
                result = string.Empty;
                return false;
            }
            result = this.items[path].ToString();
            return true;
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Splits one object body into members and stores each key under baseItem; object values
        /// are also queued in complexItems for a later round.
        /// </summary>
        void Parse(string baseItem, string contents)
        {
            if (baseItem.Length > 0)
                baseItem += "/";
            string simpleText = contents;
            simpleText = simpleText.Trim();
            // Outer braces are removed only when both are present; empty or all-whitespace
            // contents make the index [0] throw IndexOutOfRangeException.
            if (simpleText[0] == '{' && simpleText[simpleText.Length - 1] == '}')
            {
                simpleText = simpleText.Substring(1, simpleText.Length - 2);
            }
            // Line breaks are removed so they cannot appear in keys or values; other whitespace is
            // kept.
            simpleText = simpleText.Replace("\r\n", string.Empty);
            simpleText = simpleText.Replace("\n", string.Empty);
            simpleText = simpleText.Trim();
            while (simpleText.IndexOf(':') >= 0)
            {
                int pos = simpleText.IndexOf(":");
                int start = simpleText.IndexOf('{');
                int nextParam = simpleText.IndexOf(",", pos + 1);
                string item = string.Empty;
                string value = string.Empty;
                // A member counts as an object when a '{' comes before the comma that ends it;
                // when no comma follows, nextParam is -1, so the last member is always stored as a
                // simple value.
                if (start != -1 && start < nextParam) // This is a complexItem
                {
                    int openCount = 1;
                    int closeCount = 0;
                    int index = start + 1;
                    // Counts braces until they balance, which leaves index one past the matching
                    // '}'; for "b": {"c": 2}, "a": 1, start is 5 and index ends at 13.
                    while (openCount != closeCount)
                    {
                        if (simpleText[index] == '{')
                        {
                            openCount++;
                        }
                        else if (simpleText[index] == '}')
                        {
                            closeCount++;
                        }
                        index++;
                    }
                    item = simpleText.Substring(0, pos).Trim();
                    if (item[0] == ',')
                        item = item.Substring(1, item.Length - 1).Trim();
                    // The value runs from just after the colon through the matching brace, for
                    // example " {\"c\": 2}".
                    value = simpleText.Substring(pos + 1, index - pos - 1);
                    if (value[0] == ':')
                        value = value.Substring(1, value.Length - 1);
                    this.targets.Add(baseItem + item);
                    // Hashtable.Add throws ArgumentException if the same key is found twice at the
                    // same path.
                    this.complexItems.Add((baseItem + item), value);
                    this.items.Add(baseItem + item, value);
                    if (index == simpleText.Length)
                    {
                        simpleText = string.Empty;
                    }
                    else
                    {
                        // Skips the character right after the closing brace, which is expected to
                        // be the separating comma.
                        simpleText = simpleText.Substring(index + 1, simpleText.Length - index - 1);
                    }
                }
                else
                {
                    item = simpleText.Substring(0, pos).Trim();
                    if (item[0] == ',')
                        item = item.Substring(1, item.Length - 1).Trim();
                    if (-1 == nextParam)
                    {
                        value = simpleText.Substring(pos + 1, simpleText.Length - pos - 1);
                    }
                    else
                    {
                        // The value ends at the next comma, so a comma inside a quoted string cuts
                        // the value short.
                        value = simpleText.Substring(pos + 1, nextParam - pos - 1);
                    }
                    this.targets.Add(baseItem + item);
                    this.items.Add(baseItem + item, value);
                    if (-1 == nextParam)
                    {
                        simpleText = string.Empty;
                    }
                    else
                    {
                        simpleText = simpleText.Substring(nextParam + 1, simpleText.Length - nextParam - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Parses the top level, then expands the queued objects in rounds until none are left.
        /// </summary>
        void Parse()
        {
            string contents = jsonTxt;
            Parse(string.Empty, contents);
            while (complexItems.Count > 0)
            {
                System.Collections.ICollection idx = complexItems.Keys;
                string[] items = new string[idx.Count];
                idx.CopyTo(items, 0);
                foreach (string item in items)
                {
                    // Only an unquoted key named properties matches, and its children are stored
                    // at top level with no prefix.
                    if (item == "properties")
                        Parse(string.Empty, complexItems[item].ToString());
                    else
                        Parse(item, complexItems[item].ToString());
                }
                // Only keys from the snapshot are removed, so objects found during this round stay
                // queued for the next round.
                foreach (string item in items)
                {
                    complexItems.Remove(item);
                }
            }
        }
        /// <summary>
        /// Writes each key with "/properties" removed, wrapped in target tags and prefixed with
        /// mmsp/.
        /// </summary>
        void SaveTargetList(string strPath)
        {
            System.IO.TextWriter tw = new System.IO.StreamWriter(strPath);
            tw.WriteLine("<api>");
            foreach (string tg in targets)
            {
                string temp = tg.Replace("/properties", string.Empty);
                tw.WriteLine("<target>mmsp/" + temp + "</target>");
            }
            tw.WriteLine("</api>");
            tw.Close();
        }
        #endregion
    }

    public static class LicenseUtility
    {
        /// <summary>
        /// Check if the instrument is licensed.
        /// </summary>
        /// <param name="serialNumber">Instrument's serial number to be checked.</param>
        /// <param name="remoteSecurityObject">Remote Security Object.</param>
        /// <returns>True if instrument is licensed. False if instrument is not licensed.</returns>
        public static bool IsInstrumentLicensed(string serialNumber, string remoteSecurityObject)
        {
            // A null serial number or security object gives false without any parsing.
            if (serialNumber != null && remoteSecurityObject != null)
            {
                serialNumber = serialNumber.Replace("\r", string.Empty);
                serialNumber = serialNumber.Replace("\n", string.Empty);
                serialNumber = serialNumber.Replace("\"", string.Empty);

                remoteSecurityObject = remoteSecurityObject.Replace("\r", string.Empty);
                remoteSecurityObject = remoteSecurityObject.Replace("\n", string.Empty);
                // Removing backslashes unescapes the quotes inside the embedded token, so the
                // token can later be parsed as an object.
                remoteSecurityObject = remoteSecurityObject.Replace("\\", string.Empty);

                //Extract the values of token and signature from the remoteSecurityObject
                Utilities.JSONParse jsonParser = new Utilities.JSONParse(remoteSecurityObject);

                string tokenObject = string.Empty;
                jsonParser.Parse("\"token\"", ref tokenObject);

                // If the token key is absent, tokenObject is empty and [0] throws
                // IndexOutOfRangeException.
                if (tokenObject[0] == '"')
                    tokenObject = tokenObject.Substring(1, tokenObject.Length - 1);


                string remoteStr = remoteSecurityObject;
                jsonParser = new Utilities.JSONParse(remoteStr);

                string signatureObject = string.Empty;
                jsonParser.Parse("\"signature\"", ref signatureObject);
                // Quotes are removed so the signature can be compared with the bare hex digest.
                signatureObject = signatureObject.Replace("\"", string.Empty);

                // strToken keeps its quotes for hashing, while tokenObject loses them, so keys
                // inside the token are stored unquoted and are looked up without quotes.
                string strToken = tokenObject;
                tokenObject = tokenObject.Replace("\r", string.Empty);
                tokenObject = tokenObject.Replace("\n", string.Empty);
                tokenObject = tokenObject.Replace("\"", string.Empty);
                tokenObject = tokenObject.Replace("\\", string.Empty);
                jsonParser = new Utilities.JSONParse(tokenObject);

                //Extracting the instrument serial number from the token
                string tokenSignatureObject = string.Empty;
                jsonParser.Parse("instrumentSerialNumber", ref tokenSignatureObject);

                string md5HashValue = string.Empty;
                using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
                {
                    strToken = strToken.Replace("\r", string.Empty);
                    strToken = strToken.Replace("\n", string.Empty);
                    strToken = strToken.Replace("\\", string.Empty);

                    string salt = "SALT_PLACEHOLDER";
                    byte[] tokenInString = System.Text.Encoding.Default.GetBytes(strToken);
                    // Hashes the cleaned token text followed by the salt, encoded as UTF-8; the
                    // round trip through Encoding.Default leaves ASCII text unchanged.
                    byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes((System.Text.Encoding.UTF8.GetString(tokenInString)) + salt));
                    System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

                    for (int i = 0; i < data.Length; i++)
                    {
                        // Each byte becomes two lowercase hex digits, so 10 becomes "0a" and the
                        // 16-byte digest becomes 32 characters.
                        sBuilder.Append(data[i].ToString("x2"));
                    }

                    md5HashValue = sBuilder.ToString();

                    // This is an ordinal, case-sensitive comparison, so an uppercase signature
                    // does not match.
                    if (md5HashValue != signatureObject)
                        return false;

                    // The extracted value is raw parser text, so any leading space left after its
                    // colon makes it differ from the cleaned serial number.
                    if (tokenSignatureObject == serialNumber)
                        return true;
                    else
                        return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
