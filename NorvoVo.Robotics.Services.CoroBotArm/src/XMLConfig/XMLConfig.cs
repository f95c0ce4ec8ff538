/*
 * Loads one XML configuration file into a static XPath document and answers typed lookups of
 * values under a fixed root element and a caller-chosen search path. SetConfigFile must succeed
 * before the getters are called; until then they return false. GetAsInt and GetAsDouble fetch the
 * text through GetAsString and then convert it. Every failure is appended as a message to a shared
 * static list, which GetErrors copies out and nothing clears. All state is static, so each call to
 * SetConfigFile replaces the document for every caller.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Dss.Core;

namespace XMLConfig
{
    public static class XMLConfig
    {
        // .NET XML Object
        private static XPathDocument xPathDoc = null;
        private static XPathNavigator xNav = null;
        private static string searchBase = null;

        // internal stuff for building error strings
        private const string XMLROOT = "XMLConfig";   // This should NEVER be changed
        /// <summary>
        /// Starting capacity only; the list grows as errors are added.
        /// </summary>
        private const int DEFAULT_ERR_SIZE = 10;
        private static ArrayList errList = new ArrayList(DEFAULT_ERR_SIZE);

        // Very Important:  Call this method first before any Get methods, or nothing will work.
        public static bool SetConfigFile(string filename, string xmlsearch)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Skips DTDs and, with no resolver, fetches no external resources while parsing.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create( filename, settings ))
                {
                    xPathDoc = new XPathDocument( reader );
                }
                xNav = xPathDoc.CreateNavigator( );
            }
            catch (Exception e)
            {
                FlagError( "Failed loading XML Configuration file: " + filename + " (" + e.Message + ")" );
                // Cleared so later getters return false instead of reading a previously loaded
                // file; searchBase keeps its old value.
                xPathDoc = null;
                xNav = null;
                return( false );
            }
            // Only trailing slashes are removed, e.g. "Arm/Setup/" becomes "Arm/Setup", so the
            // query built later has no empty step.
            searchBase = xmlsearch.TrimEnd(new char[] { '/' });
            return ( true );
        }

        // Retrieve the string value at 'name'
        public static bool GetAsString(string name, ref string val)
        {
            if( xNav != null )
            {
                try
                {
                    // With searchBase "CoroBotArm" and name "ShoulderPitch" this queries
                    // //XMLConfig/CoroBotArm/ShoulderPitch anywhere in the document and takes the
                    // first match.
                    XPathNavigator xNode = xNav.SelectSingleNode("//" + XMLROOT + "/" + searchBase + "/" + name);
                    if( xNode != null )
                    {
                        val = xNode.Value;
                        return( true );
                    }
                }
                catch (Exception e)
                {
                    FlagError( "Query for \"//" + XMLROOT + "/" + searchBase + "/" + name + "\" failed (" + e.Message + ")" );
                    return ( false );
                }
            }
            // No file is loaded or no node matched: the method returns false without recording an
            // error, and val keeps what the caller passed in.
            return( false );
        }
	
        // Retrieve the integer value at 'name'
        public static bool GetAsInt(string name, ref int val)
        {
            string res = null;
            if( GetAsString( name, ref res ) )
            {
                try
                {
                    // Uses the current culture, unlike GetAsDouble; text such as "12.5" or a value
                    // beyond int range throws and is recorded.
                    val = Convert.ToInt32(res);
                    return( true );
                }
                catch (Exception e)
                {
                    FlagError( name + ": Could not convert \"" + res + "\" to int (" + e.Message + ")" );
                    return( false );
                }
            }
            else
                return( false );
        }
	
        // Retrieve the double (real) value at 'name'
        public static bool GetAsDouble(string name, ref double val)
        {
            string res = null;
            if( GetAsString( name, ref res ) )
            {
                try
                {
                    // Invariant culture, so "0.5" parses with a dot whatever the machine's locale.
                    val = Convert.ToDouble(res, System.Globalization.CultureInfo.InvariantCulture);
                    return( true );
                }
                catch (Exception e)
                {
                    FlagError( name + ": Could not convert \"" + res + "\" to double (" + e.Message + ")" );
                    return( false );
                }
            }
            else
                return( false );
        }

        // Pass-thrus to allow classes using XMLConfig to attach additional
        // error strings to the error message queue.
        public static void FlagError( string err )
        {
            errList.Add( err );
        }
        public static string[] GetErrors()
        {
            // Returns a new array, so callers cannot change the stored list through it.
            return( (string[])errList.ToArray( typeof( string )) );
        }
    }
}
